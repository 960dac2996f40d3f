/*
 * A data-free marker event, distinct from UserSignedOut by type only.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events;

public sealed class UserSigningOut : IEvent;
