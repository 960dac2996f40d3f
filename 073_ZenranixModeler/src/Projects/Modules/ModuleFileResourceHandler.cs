using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using static Zenranix.Modeler.Utility.StringUtil;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Modules
{
    [Service]
    internal class ModuleFileResourceHandler : IFileResourceHandler
    {
        private readonly IEnumerable<IFileSystemPlugin> fileSystemPlugins;
        private readonly IVersionedFileSystemUpdater versionedFileSystemUpdater;

        public ModuleFileResourceHandler(IEnumerable<IFileSystemPlugin> fileSystemPlugins,
            IVersionedFileSystemUpdater versionedFileSystemUpdater)
        {
            this.fileSystemPlugins = fileSystemPlugins;
            this.versionedFileSystemUpdater = versionedFileSystemUpdater;
        }

        /// <summary>
        /// Checks each FileSystemPlugin whether the paths to these modules do contain other resources.
        /// Those resources will hence being moved to the new location.
        /// </summary>
        public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName,
            IModule newContainer, string newName)
        {
            // Only modules are accepted, matching CanHandle. Any other unit throws.
            var module = unit is IModule ? (IModule)unit : throw new InvalidOperationException();

            // nothing to do
            if (StringUtil.EqualsIgnoreCase(oldName, newName))
                return true;

            // The && short-circuits, so after the first failed move the remaining plugins are not
            // moved and false is returned.
            var updateFs = true;
            foreach (var file in fileSystemPlugins)
            {
                var oldPath = file.GetModuleDirectory(oldName);
                var newPath = file.GetModuleDirectory(newName);
                var container = module.Container;

                // Plugins that map either name to no directory are skipped.
                if (oldPath.HasValue && newPath.HasValue)
                    updateFs = updateFs && versionedFileSystemUpdater.MoveDirectory("module",
                                   container.ToAbsolutePath(oldPath.Value),
                                   container.ToAbsolutePath(newPath.Value));
            }

            return updateFs;
        }

        /// <summary>
        /// Deletes the directory of the module for each FileSystemPlugin,
        /// if exactly one source module with this name exists in the project.
        /// </summary>
        public void UpdateFileSystemForDelete(IStorageUnit unit)
        {
            var module = unit is IModule ? (IModule)unit : throw new InvalidOperationException();
            var project = module.Container;

            var currentModules = project.GetModules(ModuleTypeFilter.Source);

            // Directories are deleted only when exactly one source module has this name. With none
            // or duplicates, the directories stay because they may belong to another module.
            if (currentModules.Count(m => m.Name == module.Name) != 1)
                return;

            void DeleteDirectory(string relativeDir)
            {
                versionedFileSystemUpdater.DeleteDirectory("module", project.ToAbsolutePath(relativeDir));
            }

            // Plugins without a directory for the name are dropped before deletion.
            fileSystemPlugins
                .SelectNotNull(p => p.GetModuleDirectory(module.Name).ValueOrDefault())
                .ForEach(DeleteDirectory);
        }

        /// <summary>
        /// Checks each FileSystemPlugin whether the paths to these modules do contain other resources.
        /// Those resources will hence being reverted back to their location (if they were not yet there).
        /// </summary>
        public void UpdateFileSystemForRestore(IStorageUnit unit)
        {
            var module = unit is IModule ? (IModule)unit : throw new InvalidOperationException();
            foreach (var file in fileSystemPlugins)
            {
                var path = file.GetModuleDirectory(module.Name);
                // Plugins with no directory for the module are skipped.
                if (!path.HasValue) continue;
                var absolutePath = module.Container.ToAbsolutePath(path.Value);
                // Reverts only missing directories. An existing one is left as it is.
                if (!Directory.Exists(absolutePath)) versionedFileSystemUpdater.Revert(absolutePath);
            }
        }

        public bool CanHandle(IStorageUnit unit)
        {
            return unit is IModule;
        }
    }
}
