/*
 * An empty event type whose class alone identifies the event.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events;

public sealed class UserSignedOut : IEvent;
