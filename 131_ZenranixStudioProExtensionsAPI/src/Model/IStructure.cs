namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// Any part of the app model: a unit (document, folder, module) or an element inside one.
/// Implemented by the IDE.
/// </summary>
public interface IStructure
{
    /// <summary>
    /// The unique id of the structure in the model.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// The structure that holds this one, or null for the project root.
    /// </summary>
    IStructure? Container { get; }
}
