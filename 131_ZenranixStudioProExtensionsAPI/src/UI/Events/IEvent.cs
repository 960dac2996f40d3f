namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events;

/// <summary>
/// An event of the IDE that a UI extension can subscribe to (see UIExtensionBase.Subscribe).
/// </summary>
public interface IEvent
{
}
