namespace Zenranix.Modeler.Extension.Model.Projects;

/// <summary>
/// Represents a folder within a project in <see cref="IModel"/>.
/// </summary>
public interface IFolder : IFolderBase, IAbstractUnit
{
    /// <summary>
    /// Folders can contain documents and subfolders, through IFolderBase.
    /// </summary>
    string Name { get; set; }
}
