namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events;

/// <summary>
/// Represents a subscription to an event.
/// </summary>
public interface IEventSubscription
{
    /// <summary>
    /// Internal members, so subscriptions are only created and invoked inside this assembly.
    /// </summary>
    internal Type EventType { get; }
    internal void Invoke(IEvent? @event = null);
}
