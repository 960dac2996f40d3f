/*
 * Imports a module package (a zip file) into a project as a new module or as a replacement for an
 * existing one. The private ImportModule drives the whole import. It first calls ReadModulePackage
 * to open the zip, read the package XML and pick the packaged module. It then asks for a target
 * name and a module to replace, checks for files that would be overwritten, and copies any App
 * Store details onto the module. DoImportModule then runs the changes as one progress process. A
 * single ImportModuleState object carries data between all these stages. Any failure or
 * cancellation returns Option.None.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages.Exceptions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using Ionic.Zip;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Storage;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Packages
{
    /// <summary>
    /// Nothing about a single import is kept in fields; each call creates its own
    /// ImportModuleState.
    /// </summary>
    [Service]
    public class DefaultModulePackageImporter : IDefaultModulePackageImporter
    {
        private readonly IStorageUI storageUI;
        private readonly IModelerPackageImporter modelerPackageImporter;
        private readonly IFileSystem fileSystem;
        private readonly IPackageExtractor packageExtractor;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IModuleHandler moduleHandler;
        private readonly IPackageImporter packageImporter;
        /// <summary>
        /// Each plugin may map a module name to a module directory relative to the project
        /// directory. Removing old files, the overwrite check and path mapping all rely on this
        /// mapping.
        /// </summary>
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IDialogs dialogs;

        public DefaultModulePackageImporter(
            IStorageUI storageUI,
            IModelerPackageImporter modelerPackageImporter, 
            IFileSystem fileSystem,
            IPackageExtractor packageExtractor, 
            IStatusCacheManager statusCacheManager,
            IOnlineServicesManager onlineServicesManager,
            IModuleHandler moduleHandler, 
            IPackageImporter packageImporter, 
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            IDialogs dialogs
        )
        {
            this.storageUI = storageUI;
            this.modelerPackageImporter = modelerPackageImporter;
            this.fileSystem = fileSystem;
            this.packageExtractor = packageExtractor;
            this.statusCacheManager = statusCacheManager;
            this.onlineServicesManager = onlineServicesManager;
            this.moduleHandler = moduleHandler;
            this.packageImporter = packageImporter;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.dialogs = dialogs;
        }
        
        /// <summary>
        /// Uses the interactive ImportModuleForm as the add-or-replace chooser.
        /// </summary>
        public Option<IModule> ImportModule(IProject project, HandlerInfo info) {
            return ImportModule(project, info, AskToAddOrReplaceModule);
        }

        /// <summary>
        /// The form the package importer calls: a module package file, with its App Store details
        /// when it came from there.
        /// </summary>
        public Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo) {
            // App Store fields are filled only when details are supplied; later, a non-empty AppId
            // alone decides whether the module is marked as coming from the App Store.
            var info = new HandlerInfo { FilePath = moduleFilePath };
            if (appStoreInfo.HasValue) {
                info.AppId = appStoreInfo.Value.AppStoreGuid;
                info.VersionId = appStoreInfo.Value.AppStoreVersionGuid;
                info.Version = appStoreInfo.Value.AppStoreVersion;
                info.PackageId = appStoreInfo.Value.AppStorePackageId;
            }
            return ImportModule(project, info);
        }

        /// <summary>
        /// Returns a failure when the dialog is dismissed. On success, a null ModuleToReplace means
        /// the package is added as a new module.
        /// </summary>
        private static Result<(string newModuleName, IModule moduleToReplace)> AskToAddOrReplaceModule(IProject project, string moduleName) {
            var form = new ImportModuleForm(project, moduleName);
            if (!DialogUtils.ShowEtoDialog(form)) {
                return Result.Failure<(string, IModule)>("No option selected");
            }
            return (form.NewModuleName, form.ModuleToReplace);
        }

        /// <summary>
        /// The order matters. The package must be read first because the dialog needs the packaged
        /// module name. The chosen name must be known before CheckExistingFiles, because final file
        /// paths depend on it. The App Store flags are set before DoImportModule because its add
        /// step reads FromAppStore.
        /// </summary>
        private Option<IModule> ImportModule(IProject project, HandlerInfo info, Func<IProject, string, Result<(string newModuleName, IModule moduleToReplace)>> askToAddOrReplaceModule) {
            var state = new ImportModuleState(project, info.FilePath);
            try {
                if (!ReadModulePackage(state)) {
                    return Option.None;
                }
                var newModuleNameAndModuleToReplace = askToAddOrReplaceModule(project, state.Package.ModuleName);
                if (newModuleNameAndModuleToReplace.Failed) {
                    return Option.None;
                }
                state.NewModuleName = newModuleNameAndModuleToReplace.Value.newModuleName;
                state.ModuleToReplace = newModuleNameAndModuleToReplace.Value.moduleToReplace;
                if (!CheckExistingFiles(state)) {
                    return Option.None;
                }
                // With a null or empty AppId the module's App Store properties are left as loaded
                // from the package.
                if (!String.IsNullOrEmpty(info.AppId)) {
                    state.PackageModule.FromAppStore = true;
                    state.PackageModule.AppStoreGuid = info.AppId;
                    state.PackageModule.AppStoreVersionGuid = info.VersionId;
                    state.PackageModule.AppStoreVersion = info.Version;
                    state.PackageModule.AppStorePackageId = info.PackageId;
                }
                if (!DoImportModule(state)) {
                    return Option.None;
                }
                // Reached only after every import step has run successfully.
                project.RaiseStructureChanged();
                return Option.Some(state.PackageModule);
            } finally {
                // The zip must stay open until the extract step in DoImportModule, so it is
                // disposed only here. It may still be null if opening it failed.
                state.ZipFile?.Dispose();
            }

        }

        private bool DoImportModule(ImportModuleState state) {
            // Steps are added in order. Old files are cleared before extraction so the new files
            // are not deleted. The rename happens before the module is added or replaced, so it
            // enters the project under the chosen name. The synchronize step runs after the model
            // change.
            var process = new Process("Import module " + state.Package.ModuleName, false);
            AddRemoveOldFilesStep(state, process);
            AddExtractFilesStep(process, state);

            // The rename step is needed only when the chosen name differs from the name in the
            // package.
            if (state.Package.ModuleName != state.NewModuleName) {
                AddRenameModuleStep(process, state);
            }
            if (state.ModuleToReplace == null) {
                AddAddModuleStep(process, state);
            } else {
                AddReplaceModuleStep(process, state);            
            }

            fileSystemPluginRegistry.AddSynchronizeStep(process, () => state.Project, SynchronizeMode.Normal);

            // The status cache is refreshed only for version-controlled projects.
            if (onlineServicesManager.IsVersionControlled(state.Project)) {
                statusCacheManager.AddRefreshStep(process);
            }

            // Returns false if the process does not complete, for example when a step sets
            // Cancelled.
            return ProgressUtil.Run(process);
        }

        private void AddRemoveOldFilesStep(ImportModuleState state, IProcess process) {
            // When adding a new module there are no old files to remove.
            if (state.ModuleToReplace == null) {
                return;
            }
            // Every plugin directory of the replaced module is deleted and recreated empty under
            // the project directory. Plugins with no directory for that name are skipped.
            process.AddStep("Removing old files", false, info => {
                fileSystemPluginRegistry.Plugins.SelectNotNull(p => p.GetModuleDirectory(state.ModuleToReplace.Name).ValueOrDefault()).Select(relativeDir => Path.Combine(state.Project.ProjectDir, relativeDir)).ForEach(dir => {
                    fileSystem.DeleteDirectory(dir);
                    fileSystem.CreateDirectory(dir);
                });
            });

        }

        private void AddAddModuleStep(IProcess process, ImportModuleState state) {
            process.AddStep("Add module to project", true, info => {
                info.ReportMessage("Adding module to project...");
                // From here on, state.PackageModule refers to the copy made for the target
                // project, not the module in the package project.
                state.PackageModule = Replicator.MakeCopy(state.PackageModule, state.Project);
                try {
                    if (state.PackageModule.FromAppStore) {
                        moduleHandler.AddAppStoreModule(state.Project, state.PackageModule);
                    } else {
                        moduleHandler.AddUserModule(state.Project, state.PackageModule);
                    }
                } catch (StorageException e) {
                    // On a storage error the partly added module is deleted again before the step
                    // is cancelled.
                    state.Project.UnsafeDeleteModule(state.PackageModule);
                    dialogs.Info("An error occurred while adding the module to the project.", e.ToString());
                    info.Cancelled = true;
                    return;
                }
            });
        }

        private void AddReplaceModuleStep(IProcess process, ImportModuleState state) {
            process.AddStep("Replace module", true, info => {
                info.ReportMessage("Replacing module...");
                // The copy is placed into the target project here; the module being replaced stays
                // in the project while storage replaces it.
                state.PackageModule = Replicator.MakeCopy(state.PackageModule, state.Project);

                var module = state.ModuleToReplace.ThrowIfNull();
                var newModule = state.PackageModule;
                // Reusing the old IDs for matching elements lets the new module take over the old
                // one's identities, and SortIndex keeps its position in the module order.
                CopyDomainModelGuids(module, newModule);
                newModule.SortIndex = module.SortIndex;
                state.Project.AddModule(newModule);
                var success = false;
                try {
                    storageUI.ReplaceUnit(state.Project, module, newModule, info);
                    success = true;
                } catch (StorageException e) {
                    dialogs.Info("An error occurred while replacing the module.", e.ToString());
                }
                // If the replacement fails, only the new module is removed, so the project keeps
                // the old module.
                if (!success) {
                    state.Project.UnsafeDeleteModule(newModule);
                    info.Cancelled = true;
                    return;
                }
                state.Project.UnsafeDeleteModule(module);
            });
        }

        private static void AddRenameModuleStep(IProcess process, ImportModuleState state) {
            process.AddStep("Rename module", false, info => {
                info.ReportMessage("Renaming module...");
                // The module tree is postprocessed before usages are collected. All references to
                // the old module identifier are then renamed to the new one, and finally the
                // module itself is renamed.
                var rename = new IdentifierRename(state.PackageModule.Identifier, new ModuleIdentifier(state.NewModuleName));
                Postprocessor.PostprocessElementTreeStatic(state.PackageModule);
                var usages = Usages.Collect(state.PackageModule);
                Renamer.ApplyRenames(ObjectUtil.Singleton(rename), usages.GetAllUsages());
                state.PackageModule.UnsafeRename(state.NewModuleName);
            });
        }

        private void AddExtractFilesStep(IProcess process, ImportModuleState state) {
            process.AddStep("Extract files", false, info => {
                info.ReportMessage("Extracting files...");
                // Each package path goes through GetFinalFilePath, so files under the old module's
                // plugin directories land in the new module's directories.
                packageExtractor.Extract(state.ZipFile, state.Package.FilePaths, state.Project.ProjectDir, fp =>
                    GetFinalFilePath(state.Project, fp, state.Package.ModuleName, state.NewModuleName));
            });
        }

        /// <summary>
        /// Matches elements by name and copies IDs from the old module to the new one; elements
        /// without a match keep their own IDs. Entities are handled first because the association
        /// checks below compare entity IDs that this loop has just copied.
        /// </summary>
        private static void CopyDomainModelGuids(IModule oldModule, IModule newModule) {
            foreach (var newEntity in newModule.DomainModel.Entities) {
                var oldEntity = oldModule.DomainModel.Entities.FirstOrDefault(e => e.Name.Equals(newEntity.Name));
                if (oldEntity == null)
                {
                    continue;
                }
                newEntity.ID = oldEntity.ID;
                foreach (var newAttribute in newEntity.Attributes) {
                    var oldAttribute = oldEntity.GetAttributes(true, true, true).FirstOrDefault(attr => attr.Name.Equals(newAttribute.Name));
                    if (oldAttribute == null)
                    {
                        continue;
                    }
                    newAttribute.ID = oldAttribute.ID;
                }
            }
            foreach (var newAssociation in newModule.DomainModel.Associations) {
                var oldAssociation = oldModule.DomainModel.AssociationsByName(newAssociation.Name).FirstOrDefault();
                // An association matches only if its parent and child entities now carry the same
                // IDs. For example, if the new Order entity took the ID of the old Order entity,
                // an association named Order_Customer between the same entities matches.
                if (oldAssociation == null || oldAssociation.Parent.ID != newAssociation.Parent.ID || oldAssociation.ChildEntity.ID != newAssociation.ChildEntity.ID)
                {
                    continue;
                }
                newAssociation.ID = oldAssociation.ID;
            }
            foreach (var newAssociation in newModule.DomainModel.CrossAssociations) {
                var oldAssociation = oldModule.DomainModel.AssociationsByName(newAssociation.Name).FirstOrDefault();
                // For cross associations the child entity is compared only when both sides have
                // one.
                if (oldAssociation == null || oldAssociation.Parent.ID != newAssociation.Parent.ID) {
                    continue;
                }
                var oldEntity = oldAssociation.ChildEntity;
                var newEntity = newAssociation.ChildEntity;
                if (oldEntity != null && newEntity != null && oldEntity.ID != newEntity.ID) {
                    continue;
                }
                newAssociation.ID = oldAssociation.ID;
            }
            // The old index list is built once; each new index takes the DataStorageGuid of the
            // first old index that compares equal.
            IList<Index> oldIndexes = GetIndexes(oldModule);
            foreach (var newIndex in GetIndexes(newModule)) {
                var oldIndex = oldIndexes.FirstOrDefault(index => IndexesAreEqual(index, newIndex));
                if (oldIndex != null) {
                    newIndex.DataStorageGuid = oldIndex.DataStorageGuid;
                }
            }
        }

        private static IList<Index> GetIndexes(IModule module)
        {
            return module.DomainModel.Entities.SelectMany(e => e.Indexes).ToList();
        }

        /// <summary>
        /// Two indexes are equal when their attribute lists have the same length and match pair by
        /// pair with the same type and sort direction. Normal attributes must also have the same
        /// attribute ID, which was copied above, and the same data type kind. CreatedDate and
        /// ChangedDate match on type and direction alone. Any other type never matches.
        /// </summary>
        private static bool IndexesAreEqual(Index index1, Index index2) {
            return index1.IndexedAttributes.SequenceEqual(index2.IndexedAttributes, new GenericEqualityComparer<IndexedAttribute>((attribute1, attribute2) => {
                if (attribute1.Type != attribute2.Type || attribute1.Ascending != attribute2.Ascending) {
                    return false;
                }
                switch (attribute1.Type) {
                    case IndexedAttributeType.Normal:
                        if (attribute1.Attribute.ID != attribute2.Attribute.ID)
                        {
                            return false;
                        }
                        return attribute1.Attribute.Type.GetDataType().Kind == attribute2.Attribute.Type.GetDataType().Kind;
                    case IndexedAttributeType.CreatedDate:
                    case IndexedAttributeType.ChangedDate:
                        return true;
                    default:
                        return false;
                }
            }));
        }

        /// <summary>
        /// Reads the package in two progress steps. The first opens the zip and reads the package
        /// XML. The second loads the packaged project and selects the module. An invalid zip, a
        /// package error or a load error shows a message and cancels the step.
        /// </summary>
        private bool ReadModulePackage(ImportModuleState state) {
            var process = new Process("Progress", true);
            process.AddStep("Check package", false, info => {
                info.ReportMessage("Checking package...");
                try {
                    state.ZipFile = packageImporter.ReadZipFile(state.PackageFilePath);
                } catch (BadZipFileException e) {
                    // The dialog detail is the inner exception text, or an empty string when there
                    // is none.
                    dialogs.Info("The file '" + state.PackageFilePath + "' is not a valid package format.", e.InnerException?.ToString() ?? "");
                    info.Cancelled = true;
                    return;
                }
                try {
                    state.Package = modelerPackageImporter.ReadPackageXml(state.ZipFile, PackageType.Module);
                } catch (PackageException e) {
                    dialogs.Info(e.Message);
                    info.Cancelled = true;
                }
            });
            process.AddStep("Load module", true, info => {
                info.ReportMessage("Loading module...");
                try {
                    state.PackageProject = modelerPackageImporter.LoadProject(state.ZipFile, state.Package.ProjectFilePath);
                    if (!ExtractModule(state)) {
                        info.Cancelled = true;
                    }
                } catch (LoadProjectException e) {
                    dialogs.Info("Loading the module failed. " + e.Message, e.InnerException?.ToString() ?? "");
                    info.Cancelled = true;
                }
            });
            return ProgressUtil.Run(process);
        }

        /// <summary>
        /// Mutable state shared by every import step. Project and PackageFilePath are fixed.
        /// ZipFile, Package, PackageProject and PackageModule are filled while reading the package.
        /// NewModuleName and ModuleToReplace come from the dialog.
        /// </summary>
        private class ImportModuleState {
            public ImportModuleState(IProject project, string packageFilePath) {
                Project = project;
                PackageFilePath = packageFilePath;
            }

            public IProject Project { get; }
            public string PackageFilePath { get; }
            public ZipFile ZipFile { get; set; }
            public ModelerPackage Package { get; set; }
            [CanBeNull]
            public IModule ModuleToReplace { get; set; }
            public string NewModuleName { get; set; }
            public IProject PackageProject { get; set; }
            public IModule PackageModule { get; set; }
        }

        private bool ExtractModule(ImportModuleState state) {
            // Exactly one user or App Store module with the package's module name must exist. Zero
            // matches or duplicates stop the import.
            var modules = state.PackageProject.GetModules(ModuleCategory.AppStoreAndUser).Where(m => m.Name == state.Package.ModuleName).ToList();
            if (modules.Count != 1) {
                dialogs.Error("Module '" + state.Package.ModuleName + "' not found in package.");
                return false;
            }
            state.PackageModule = modules.First();
            return true;
        }

        private bool CheckExistingFiles(ImportModuleState state) {
            // Package paths under any plugin's directory for the new module name are left out of
            // the check. The remaining paths are mapped to their final location and tested on
            // disk. If any exist, the user must confirm overwriting them.
            var managedDirectories = fileSystemPluginRegistry.Plugins.SelectNotNull(p => p.GetModuleDirectory(state.NewModuleName).ValueOrDefault()).ToArray();
            var conflictingFilePaths = state.Package.FilePaths
                .Where(fp => managedDirectories.All(dir => !PathUtil.IsInRootPath(fp, dir)))
                .Select(fp => GetFinalFilePath(state.Project, fp, state.Package.ModuleName, state.NewModuleName)).Where(File.Exists).ToList();
            return conflictingFilePaths.Count == 0 || OverwriteFilesForm.Show(conflictingFilePaths);
        }

        /// <summary>Moves a file path inside a managed module directory to the new module's directory and returns it as a path in the project directory</summary>
        private string GetFinalFilePath(IProject project, string relativeFilePath, string oldModuleName, string newModuleName) {
            // The first plugin whose old-module directory contains the path wins. The part of the
            // path below that directory is moved under the same plugin's directory for the new
            // name. For example, with old and new directories D1 and D2, "D1/a/b.txt" becomes
            // ProjectDir/D2/a/b.txt. This assumes that a plugin with a directory for the old name
            // also returns one for the new name. Paths outside every module directory are only
            // joined to the project directory.
            foreach (var plugin in fileSystemPluginRegistry.Plugins) {
                var oldDir = plugin.GetModuleDirectory(oldModuleName);
                if (!oldDir.HasValue || !PathUtil.IsInRootPath(relativeFilePath, oldDir.Value)) {
                    continue;
                }
                relativeFilePath = Path.Combine(plugin.GetModuleDirectory(newModuleName).Value, relativeFilePath.ToRelativePath(oldDir.Value));
                break;
            }
            return Path.Combine(project.ProjectDir, relativeFilePath);
        }
    }
}
