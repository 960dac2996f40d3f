/*
 * Adds, deletes and reorders a project's modules. Order is kept in a floating-point SortIndex:
 * InsertModule computes it from the current ordered list of top-level user modules, adds the
 * module, and, if the project has a file path, saves it and raises a structure change. MoveModule
 * removes the module and then reinserts it through the same path. Deletion first asks for
 * confirmation in a warning dialog. Protected modules are removed as package files, and a
 * file-system synchronize follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ModuleHandler : IModuleHandler
    {
        private readonly IStorageUI storageUI;
        private readonly IFileSystem fileSystem;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IDialogs dialogs;
        private readonly IProgressDialog progressDialog;
        /// <summary>
        /// The chosen dialog option is compared with these strings, so the button text is also the
        /// result value.
        /// </summary>
        private const string OBLITERATE = "Delete module and user data";
        private const string CANCEL = "Cancel";

        public ModuleHandler(IStorageUI storageUI, IFileSystem fileSystem, IFileSystemPluginRegistry fileSystemPluginRegistry, IDialogs dialogs, IProgressDialog progressDialog)
        {
            this.storageUI = storageUI;
            this.fileSystem = fileSystem;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.dialogs = dialogs;
            this.progressDialog = progressDialog;
        }

        public void AddUserModule(IProject project, IModule module)
        {
            // Using the count as the index sends the module down the insert-at-end branch.
            var index = GetOrderedTopLevelModules(project).Count;
            InsertModule(project, index, module, true);
        }

        public void AddAppStoreModule(IProject project, IModule module)
        {
            // With updateSortIndex false, the index is ignored and the module keeps whatever
            // SortIndex it already has.
            InsertModule(project, 0, module, false);
        }

        internal void InsertModule(IProject project, int index, IModule module, bool updateSortIndex)
        {
            if (updateSortIndex)
            {
                var topLevelModules = GetOrderedTopLevelModules(project);
                if (topLevelModules.Count == 0)
                {
                    // The first module gets a random index in [0, 1).
                    module.SortIndex = SecureRandom.NextDouble();
                }
                else if (index == 0)
                { // Insert at front
                    // The new index is one to two below the current first. For example, a first
                    // index of 1.0 gives a value in (-1.0, 0.0].
                    module.SortIndex = topLevelModules[0].SortIndex - 1 - SecureRandom.NextDouble();
                }
                else if (index == topLevelModules.Count)
                { // Insert at end
                    // The new index is one to two above the current last. For example, a last
                    // index of 3.0 gives a value in [4.0, 5.0).
                    module.SortIndex = topLevelModules[topLevelModules.Count - 1].SortIndex + 1 + SecureRandom.NextDouble();
                }
                else
                {
                    // The new index is the midpoint of its two neighbours. For example, neighbours
                    // 1.0 and 3.0 at index 1 give 2.0.
                    module.SortIndex = (topLevelModules[index].SortIndex + topLevelModules[index - 1].SortIndex) / 2;
                }

            }

            project.AddModule(module);
            // A project with no file path only gets the module in memory. There is no save and no
            // structure-changed event.
            if (!string.IsNullOrEmpty(project.FilePath))
            {
                storageUI.SaveUnit(project, module, null, true);
                project.RaiseStructureChanged();
            }
        }

        public void DeleteModule(IModule module)
        {
            var project = module.GetProject();
            var message = Localizations.I18n("WARNING: If you delete a module, all of its user data will be lost the next time you deploy. If you want to replace this module by a newer version, simply import or download the newer version.\n\nAre you sure you want to delete the {0}?", Description.TypeAndName(module, true, true));

            if (module.Type != ModuleType.Protected)
            {
                var deleter = new Deleter(project, null, null);
                // For unprotected modules, Deleter gets the removal as a callback and the
                // confirmation dialog as a second callback.
                deleter.DeleteUnit(module, () => project.UnsafeDeleteModule(module), () => RequestModuleDeletionConfirmation(message), true);
            }
            else
            {
                // Protected modules are confirmed here first. Declining leaves the file and the
                // project untouched.
                if (!RequestModuleDeletionConfirmation(message))
                    return;

                using (PerformanceLogger.Measure(112, "Deleting a protected module from the App Explorer"))
                {
                    // The package file is resolved under the project's "modules" folder.
                    var modulePath = ProjectUtil.ToAbsolutePath(project, Path.Combine("modules",
                        module.ProtectedModule.Value.PackageFileName));
                    fileSystem.DeleteFile(modulePath);

                    progressDialog.Do(false, false, (info) => fileSystemPluginRegistry.Synchronize(project, SynchronizeMode.Normal));
                }
            }
        }

        private bool RequestModuleDeletionConfirmation(LocalizableString message)
        {
            var options = new List<LocalizableString> { OBLITERATE, CANCEL };
            // This returns true only when the user picks the delete option. Cancel is passed as
            // the default option.
            return dialogs.AskWarning(message, options, CANCEL) == OBLITERATE;
        }

        public void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after)
        {
            // Dropping a module onto itself changes nothing.
            if (targetModule == moduleToMove)
                return;

            if (moduleToMove.FromAppStore)
                throw new InvalidOperationException("Marketplace modules cannot be moved");

            // Temporarily delete module to use correct handling of SortIndex with removed module
            project.UnsafeDeleteModule(moduleToMove);
            var topLevelModules = GetOrderedTopLevelModules(project);

            // The module was just removed, so the list excludes it and the index counts only the
            // remaining modules. A null target means the front. With after set, the index is one
            // past the target.
            var index = targetModule == null ? 0 : topLevelModules.IndexOf(targetModule) + (after ? 1 : 0);

            InsertModule(project, index, moduleToMove, true);
        }

        private static IList<IModule> GetOrderedTopLevelModules(IProject project)
        {
            // Keeps source modules and protected modules of the Solution type that did not come
            // from the app store. InsertModule's arithmetic reads this list as ascending by
            // SortIndex.
            return project.GetOrderedModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected, AppStoreModuleFilter.NotFromAppStore).Where(m => m.Type != ModuleType.Protected || m.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution).ToList();
        }
    }
}
