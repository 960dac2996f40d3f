/*
 * Keeps module directories on disk in step with module renames, deletions and restores. Each
 * operation first requires the unit to be a module and throws InvalidOperationException otherwise.
 * It then asks every registered file system plugin for that module's directory under the project
 * directory, skips plugins that return none, and passes each directory it gets to the versioned
 * updater to move, delete or revert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Modules
{
	[Service]
	class ModuleFileResourceHandler : IFileResourceHandler
	{
		private readonly IEnumerable<IFileSystemPlugin> fileSystemPlugins;
		private readonly IVersionedFileSystemUpdater versionedFileSystemUpdater;

		public ModuleFileResourceHandler(IEnumerable<IFileSystemPlugin> fileSystemPlugins, IVersionedFileSystemUpdater versionedFileSystemUpdater)
		{
			this.fileSystemPlugins = fileSystemPlugins;
			this.versionedFileSystemUpdater = versionedFileSystemUpdater;
		}
		
		public bool CanHandle(IStorageUnit unit)
		{
			// Only modules are handled, so the module casts in the methods below succeed whenever
			// this check was made first.
			return unit is IModule;
		}

		public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
		{
			var module = unit as IModule;
			if (module == null)
			{
				throw new InvalidOperationException();
			}
			// A rename that changes only letter case, for example Orders to orders, is reported as
			// done without moving any directory.
			if (oldName.EqualsIgnoreCase(newName))
			{
				return true;
			}
			bool success = true;
			foreach (var plugin in fileSystemPlugins)
			{
				var oldRelativeDir = plugin.GetModuleDirectory(module.Container.ProjectDir, oldName);
				var newRelativeDir = plugin.GetModuleDirectory(module.Container.ProjectDir, newName);
				// A plugin must supply both the old and the new directory, or it is skipped for
				// this move.
				if (oldRelativeDir.HasValue && newRelativeDir.HasValue)
				{
					// The && short-circuits, so after the first failed move no further plugin
					// directories are moved and the method returns false.
					success = success && versionedFileSystemUpdater.MoveDirectory("module", oldRelativeDir.Value, newRelativeDir.Value); 
				}
			}
			return success;
		}

		public void UpdateFileSystemForDelete(IStorageUnit unit)
		{
			var module = unit as IModule;
			if (module == null)
			{
				throw new InvalidOperationException();
			}
			// Directories are deleted only when exactly one module in the project has this name
			// (exact-case match); if another module shares the name, the folders stay.
			if (module.Container.GetModules(ModuleCategory.SystemAndAppStoreAndUser).Count(m => m.Name == module.Name) == 1)
			{
				fileSystemPlugins.SelectNotNull(p => p.GetModuleDirectory(module.Container.ProjectDir, module.Name).ValueOrDefault()).ForEach(dir =>
				{
					versionedFileSystemUpdater.DeleteDirectory("module", dir);
				});
			}
		}

		public void UpdateFileSystemForRestore(IStorageUnit unit)
		{
			var module = unit as IModule;
			if (module == null)
			{
				throw new InvalidOperationException();
			}
			foreach (var plugin in fileSystemPlugins)
			{
				var relativeDir = plugin.GetModuleDirectory(module.Container.ProjectDir, module.Name);
				// Only directories that are missing on disk are reverted; existing ones are left
				// as they are.
				if (relativeDir.HasValue && !Directory.Exists(relativeDir.Value))
				{
					versionedFileSystemUpdater.Revert(relativeDir.Value);
				}
			}
		}
	}
}
