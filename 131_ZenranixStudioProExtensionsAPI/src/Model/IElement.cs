namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// A structure that lives inside a unit (an entity, an attribute, an activity...).
/// </summary>
public interface IElement : IStructure
{
}
