/*
 * Imports a .mxmodule package into a project. It loads the package through the protected module
 * importer, asks before replacing an existing package with the same module name, and copies the
 * file into the project's modules folder under that name. It then synchronizes the file system
 * plugins and returns the API module of the newly loaded protected module. Failures are reported
 * through error dialogs and yield None.
 */
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules;

[Service]
class ProtectedModuleFileImporter : IAlternativeModulePackageImporter
{
    private readonly IFileSystem fileSystem;
    private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
    private readonly IProtectedModuleImporter protectedModuleImporter;
    private readonly IDialogs dialogs;

    public ProtectedModuleFileImporter(IFileSystem fileSystem, IFileSystemPluginRegistry fileSystemPluginRegistry, IProtectedModuleImporter protectedModuleImporter, IDialogs dialogs)
    {
        this.fileSystem = fileSystem;
        this.fileSystemPluginRegistry = fileSystemPluginRegistry;
        this.protectedModuleImporter = protectedModuleImporter;
        this.dialogs = dialogs;
    }

    public bool CanImportModule(string moduleFilePath)
    {
        // The extension is compared ignoring case, so ".MXMODULE" is also accepted.
        return Path.GetExtension(moduleFilePath).EqualsIgnoreCase(".mxmodule");
    }

    public Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo)
    {
        // The folder is created up front so that the existence check and the copy below have a
        // target directory.
        var protectedModulesPath = project.ToAbsolutePath("modules");
        if (!fileSystem.DirectoryExists(protectedModulesPath))
        {
            fileSystem.CreateDirectory(protectedModulesPath);
        }

        // The package is loaded from its original path first so its module name and version are
        // known; if loading fails, nothing is copied.
        Result<IProtectedModule> module = protectedModuleImporter.LoadProtectedModule(project, moduleFilePath, Option.None, appStoreInfo);
        if (!module.Successful)
        {
            dialogs.Error("Could not import module from Marketplace.", module.ErrorMessage);
            return Option.None;
        }

        // The target file name comes from the module inside the package and not from the source
        // file: "x123.mxmodule" holding module "Charts" is copied to modules/Charts.mxmodule.
        var protectedModuleName = module.Value.ImplementationModule.Value.Name;
        var protectedModuleTargetFileName = protectedModuleName + ".mxmodule";

        var version = module.Value.ImplementationModule.Value.ModuleSettings.Version;
        var existingPackageFile = fileSystem.GetFilesInDirectory(protectedModulesPath, protectedModuleTargetFileName, SearchOption.TopDirectoryOnly).Any();
        if (existingPackageFile)
        {
            // The existing version is looked up among the loaded protected modules by name; when
            // none matches it is null, and the bracketed version is left out of the question.
            var existingModuleVersion = project
                .GetProtectedModules(false)
                .FirstOrDefault(m => m.ImplementationModule.Value.Name.Equals(protectedModuleName))
                ?.ImplementationModule.Value.ModuleSettings.Version;
            
            var message = $"Do you want to replace the existing add-on module '{protectedModuleName}'" 
                          + $"{(string.IsNullOrWhiteSpace(existingModuleVersion) ? string.Empty : $" [{existingModuleVersion}]")}" 
                          + " with the " 
                          + $"'{protectedModuleName}' [{version}]?";
                      
            // Declining leaves the existing package untouched and imports nothing.
            if (!this.dialogs.AskQuestion(message))
            {
                return Option.None;
            }
        }

        // The copy runs inside WithAllowedPath for the source path, so the file system may read
        // that path.
        fileSystem.WithAllowedPath(moduleFilePath, () =>
        {
            fileSystem.CopyFile(moduleFilePath, Path.Combine(protectedModulesPath, protectedModuleTargetFileName));
        });

        // Synchronizing makes the project load packages from the modules folder, so that the
        // copied file can be found below.
        fileSystemPluginRegistry.Synchronize(project, SynchronizeMode.Normal);

        // The new package is matched by file name, ignoring case; if it is not found, the import
        // is reported as failed.
        var importedModule = project.GetProtectedModules(true).FirstOrDefault(m => m.PackageFileName.EqualsIgnoreCase(protectedModuleTargetFileName));
        if (importedModule == null)
        {
            dialogs.Error("Could not import module from Marketplace.");
            return Option.None;
        }

        // The structure change is raised only once the imported module has been found.
        project.RaiseStructureChanged();
        return importedModule.ApiModule;
    }
}
