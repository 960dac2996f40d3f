/*
 * A module: a folder-like container with its own domain model and a qualified name. It also has
 * fields that record whether it came from the app store, and which package and version it came
 * from.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public interface IModule : IFolderBase, IAbstractUnit, IStructure, IReferableStructure
{
    IQualifiedName<IModule> QualifiedName { get; }
    string Name { get; set; }
    IDomainModel DomainModel { get; }
    bool FromAppStore { get; set; }
    string AppStorePackageId { get; set; }
    string AppStoreVersionGuid { get; set; }
    string AppStoreVersion { get; set; }
}
