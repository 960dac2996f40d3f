namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// A unit of the model: the project, a module, a folder or a document.
/// </summary>
public interface IAbstractUnit : IStructure
{
    new IAbstractUnit? Container { get; }
}
