/*
 * A marker event type that holds no fields or payload.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events;

public sealed class UserSignedIn : IEvent;
