namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// An object drawn in a microflow (activity, parameter, event...).
/// </summary>
public interface IMicroflowObject : IElement
{
}
