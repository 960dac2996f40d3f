/*
 * Folder-like unit with a qualified name, an editable name, and settable app store fields: an
 * origin flag, identifiers, a version and a package id.
 */
namespace Zenranix.Modeler.Extension.Model.Projects;

public interface IModule : IFolderBase, IAbstractUnit
{
    IQualifiedName<IModule> QualifiedName { get; }

    string Name { get; set; }

    bool FromAppStore { get; set; }

    string AppStoreGuid { get; set; }

    string AppStoreVersionGuid { get; set; }

    string AppStoreVersion { get; set; }

    int AppStorePackageId { get; set; }
}
