/*
 * A named folder that can itself hold documents and subfolders.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

public interface IFolder : IFolderBase, IAbstractUnit, IStructure
{
    string Name { get; set; }
}
