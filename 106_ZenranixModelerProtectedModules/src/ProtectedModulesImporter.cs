/*
 * Synchronizes a project's protected modules with the *.mxmodule files in its modules folder.
 * ImportProtectedModules first deletes modules whose file is gone, then passes each file to
 * ImportModule. ImportModule skips unchanged files and otherwise deletes and reloads through
 * LoadProtectedModule, which returns an error module instead of throwing when loading, the
 * solution check or the duplicate check fails. Afterwards, unpacked and generated API directories
 * that no module owns are deleted, and ProtectedModulesChanged reports the added, updated and
 * removed modules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.ProtectedModules.AppStore;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ProtectedModules
{
	[Service]
	internal class ProtectedModulesImporter : IProtectedModulesImporter
	{
		public event EventHandler<ProtectedModulesChangedEventArgs> ProtectedModulesChanged;

		private readonly IProtectedModuleImporter protectedModuleImporter;
		private readonly IFileSystem fileSystem;
		private readonly ILogger logger;

		public ProtectedModulesImporter(IProtectedModuleImporter protectedModuleImporter, IFileSystem fileSystem, ILogManager logManager, IAppStoreInfoManager appStoreInfoManager)
		{
			this.protectedModuleImporter = protectedModuleImporter;
			this.fileSystem = fileSystem;
			// Subscribed in the constructor, before any other handler, so every raise also cleans
			// up app store info for the removed modules.
			this.ProtectedModulesChanged += (_, e) => appStoreInfoManager.CleanupAppStoreInfoForAddOnModules(e.Project, e.RemovedModules);
			logger = logManager.GetCurrentClassLogger();
		}

		public void ImportProtectedModules(string projectDirectory, Project targetProject, SynchronizeMode mode)
		{
			// Only files directly in this folder count; if the folder is missing, the list stays
			// empty and every existing protected module is removed.
			var moduleDirectory = Path.Combine(projectDirectory, "modules");

			var files = new List<string>();
			if (fileSystem.DirectoryExists(moduleDirectory))
			{
				files.AddRange(fileSystem.GetFilesInDirectory(moduleDirectory, "*.mxmodule", SearchOption.TopDirectoryOnly));
			}

			// Every protected module, also one that failed to load, is compared against the files
			// on disk, and this snapshot is taken before any deletions so ImportModule can still find existing entries.
			var existingModules = targetProject.GetProtectedModules(includeFailedModules: true).ToList();
			// List.Contains compares paths exactly and case-sensitively against the full paths the
			// file system returned.
			var modulesToRemove = existingModules.Where(p => !files.Contains(p.ProtectedModulePath)).ToList();
			foreach (var module in modulesToRemove)
			{
				targetProject.DeleteProtectedModule(module);
			}

			var addedModulesFromDisk = new List<IProtectedModule>();
			var updatedModulesFromDisk = new List<IProtectedModule>();
			foreach (var file in files)
			{
				// A null module means the file was unchanged, or it failed again as it did before;
				// such files go into neither list.
				var (protectedModule, update) = ImportModule(targetProject, file, existingModules, Option.None);
				if (protectedModule is not null)
				{
					if (update)
					{
						updatedModulesFromDisk.Add(protectedModule);
					}
					else
					{
						addedModulesFromDisk.Add(protectedModule);
					}
				}
			}

			// The list is read again after importing, so error modules added during the loop also
			// keep their directories during cleanup.
			var importedProtectedModules = targetProject.GetProtectedModules(includeFailedModules: true).ToList();
			RemoveObsoleteGeneratedApiFiles(targetProject, importedProtectedModules);
			RemoveObsoleteImplementationFiles(targetProject, importedProtectedModules);
			// The event is raised last, after model changes and disk cleanup are finished.
			OnProtectedModulesChanged(targetProject, addedModulesFromDisk, updatedModulesFromDisk, modulesToRemove, mode);
		}

		private void OnProtectedModulesChanged(IProject project, List<IProtectedModule> addedModules, List<IProtectedModule> modifiedModules,
			List<IProtectedModule> removedModules, SynchronizeMode mode)
		{
			ProtectedModulesChanged?.Invoke(this, new ProtectedModulesChangedEventArgs(project, addedModules, modifiedModules, removedModules, mode));
		}

		/// <summary>
		/// Returns (null, false) for an unchanged file or a repeated failure, otherwise the new
		/// module with update true when it replaced an existing entry.
		/// </summary>
		private (IProtectedModule ProtectedModule, bool update) ImportModule(Project targetProject, string file,
			IEnumerable<IProtectedModule> protectedModules, Option<Modeler.Packages.AppStoreInfo> appStoreInfo)
		{
			DateTime lastChangeTime = fileSystem.GetLastWriteTimeUtc(file);
			IProtectedModule existing = protectedModules.FirstOrDefault(p => p.ProtectedModulePath == file);
			if (existing != null)
			{
				string moduleDir = ProjectUtil.ToAbsolutePath(targetProject, Locations.GetProtectedModuleDirectory(existing));
				// A file is skipped only when its write time equals the stored
				// PackageLastModifiedUtc and its unpack directory still exists; if that directory
				// was removed, the file reloads even with a matching time.
				if (existing.PackageLastModifiedUtc == lastChangeTime && fileSystem.DirectoryExists(moduleDir))
				{
					return (null, false);
				}
				// Removes the old entry and its unpack and Java directories so the reload starts
				// from an empty location.
				DeleteProtectedModule(existing);
			}

			IProtectedModule module = LoadProtectedModule(targetProject, file, appStoreInfo);
			// The module is added even when it is an error module, so the failure stays visible in
			// the project.
			targetProject.AddProtectedModule(module);
			if (existing != null)
			{
				// If the old and new modules both failed, the result is not reported as an update
				// because nothing usable changed.
				if (module.ImplementationModule.Failed)
				{
					if (existing.ImplementationModule.Failed)
					{
						return (null, false);
					}
				}
			}
			return (module, existing != null);
		}

		private void DeleteProtectedModule(IProtectedModule protectedModule)
		{
			// Assumes the module's container is a Project.
			Project project = (Project)protectedModule.Container;
			project.DeleteProtectedModule(protectedModule);
			string unpackDirectory = ProjectUtil.ToAbsolutePath(protectedModule.Container, Locations.GetProtectedModuleDirectory(protectedModule));
			TryDeleteDirectory(unpackDirectory);

			Module apiModule = protectedModule.ApiModule;
			string moduleJavaDirectory = ProjectUtil.ToAbsolutePath(apiModule.Container, Locations.GetModuleJavaDirectory(apiModule));
			TryDeleteDirectory(moduleJavaDirectory);
		}

		private IProtectedModule LoadProtectedModule(IProject targetProject, string filePath, Option<Modeler.Packages.AppStoreInfo> appStoreInfo)
		{
			string fileName = Path.GetFileName(filePath);

			string destinationModuleFolder = ProjectUtil.ToAbsolutePath(targetProject, Locations.GetProtectedModuleDirectory(fileName));
			// Clears leftover content at the destination before the importer unpacks into it.
			TryDeleteDirectory(destinationModuleFolder);

			Result<IProtectedModule> result = protectedModuleImporter.LoadProtectedModule(targetProject, filePath, destinationModuleFolder, appStoreInfo);
			if (!result.Successful)
			{
				logger.ErrorException($"Loading the protected module '{filePath}' failed.", result.Exception);
				// No implementation module is available on this path, so the error module gets no
				// type or sort index.
				return CreateErrorModule(filePath, result.ErrorMessage, Option.None);
			}

			string vendorLibDir = Path.Combine(destinationModuleFolder, "vendorlib");
			if (fileSystem.DirectoryExists(vendorLibDir))
			{
				// The module's vendorlib contents are merged into the project's vendorlib folder
				// and then removed from the unpack folder.
				fileSystem.CopyDirectory(vendorLibDir, Path.Combine(targetProject.ProjectDir, "vendorlib"), null);
				fileSystem.DeleteDirectory(vendorLibDir);
			}

			string solutionIdentifier = result.Value.ApiModule.ModuleSettings.SolutionIdentifier;
			// Checked only for solution modules with a non-blank identifier, which must equal the
			// project ID as a string; a mismatch yields an error module that keeps the
			// implementation module's settings.
			if (result.Value.ApiModule.IsSolutionModule && !string.IsNullOrWhiteSpace(solutionIdentifier))
			{
				if (!string.Equals(solutionIdentifier, targetProject.ID.ToString()))
				{
					logger.ErrorException($"Solution module '{filePath}' is not compatible with the current App.", result.Exception);
					return CreateErrorModule(filePath, "This is a solution module and it cannot be imported in an app that does not implement the solution itself.", result.Value.ImplementationModule.Value);
				}
			}

			IProtectedModule protectedModule = result.Value;
			// Runs after unpacking, because the ID and name come from the loaded implementation
			// module.
			Result isDuplicateResult = CheckForDuplicate(targetProject, protectedModule);
			if (isDuplicateResult.Failed)
			{
				return CreateErrorModule(filePath, isDuplicateResult.ErrorMessage, protectedModule.ImplementationModule.Value);
			}

			return protectedModule;
		}

		private static Result CheckForDuplicate(IProject targetProject, IProtectedModule protectedModule)
		{
			Guid protectedModuleId = protectedModule.ImplementationModule.Value.ID;
			string protectedModuleName = protectedModule.ImplementationModule.Value.Name;

			// At this point the new module is not yet added and any replaced entry is already
			// deleted, so a match means another file has the same implementation ID.
			IProtectedModule duplicate = targetProject.GetProtectedModules().FirstOrDefault(pm => pm.ImplementationModule.Value.ID == protectedModuleId);
			if (duplicate != null)
			{
				return Result.Failure("The module '{0}' is a duplicate of this module. You cannot load both at the same time.", protectedModuleName);
			}

			// A source module with the same ID also conflicts.
			IModule conflictingModule = targetProject.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).FirstOrDefault(m => m.ID == protectedModuleId);
			if (conflictingModule != null)
			{
				return Result.Failure("It was created from the module '{0}', they have the same technical identification. You cannot load both at the same time.", conflictingModule.Name);
			}

			// The name check covers source and protected modules alike; the checks run in order,
			// ID among protected, ID among source, then name, and the first failure wins.
			if (targetProject.GetModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected, AppStoreModuleFilter.Both)
				.Where(m => m.Name == protectedModuleName).Any())
			{
				return Result.Failure("It has the same name '{0}' as a module that is in your project. You cannot load both at the same time.", protectedModuleName);
			}

			return Result.Success();
		}

		private ProtectedModule CreateErrorModule(string file, LocalizableString errorMessage, Option<Module> implementationModule)
		{
			Module module = new Module(null, $"Could not load '{Path.GetFileName(file)}'") // The name is irrelevant because the module is not added to the project container.
			{
				Type = ModuleType.Protected
			};
			// When the implementation module is known, the error module keeps its protected module
			// type and sort index.
			if (implementationModule.HasValue)
			{
				module.ModuleSettings.ProtectedModuleType = implementationModule.Value.ModuleSettings.ProtectedModuleType;
				module.SortIndex = implementationModule.Value.SortIndex;
			}
			
			// Stores the file's current write time, the value ImportModule compares on later
			// syncs.
			var protectedModule = new ProtectedModule(file, fileSystem.GetLastWriteTimeUtc(file), errorMessage, module, null);
			module.ProtectedModule = protectedModule;
			// We intentionally do not add the module to a project container because it can never be saved.
			return protectedModule;
		}

		private void RemoveObsoleteImplementationFiles(IProject project, IEnumerable<IProtectedModule> protectedModules)
		{
			string protectedModulesDir = ProjectUtil.ToAbsolutePath(project, Locations.GetProtectedModulesDirectory());
			if (!fileSystem.DirectoryExists(protectedModulesDir))
			{
				return;
			}

			var protectedModulePaths = protectedModules.Select(p => ProjectUtil.ToAbsolutePath(project, Locations.GetProtectedModuleDirectory(p)));
			// Matching ignores case; any subdirectory that is not an expected unpack path is
			// deleted.
			string[] obsoleteDirectories = fileSystem.GetDirectories(protectedModulesDir).Where(d => !EnumerableUtil.ContainsIgnoreCase(protectedModulePaths, d)).ToArray();
			foreach (var directory in obsoleteDirectories)
			{
				TryDeleteDirectory(directory);
			}
		}

		private void RemoveObsoleteGeneratedApiFiles(IProject project, IEnumerable<IProtectedModule> protectedModules)
		{
			string protectedModulesApiJavaSourceDir = ProjectUtil.ToAbsolutePath(project, Locations.GetProtectedModuleApiJavaSourceDirectory());
			if (!fileSystem.DirectoryExists(protectedModulesApiJavaSourceDir))
			{
				return;
			}

			var apiSourcePaths = protectedModules.Select(
				p => ProjectUtil.ToAbsolutePath(project, Locations.GetModuleJavaDirectory(p.ApiModule)))
				.ToList();

			// Same rule for generated Java API folders: any folder not owned by a current module's
			// API module is deleted.
			var obsoleteDirectories = fileSystem.GetDirectories(protectedModulesApiJavaSourceDir)
				.Where(d => !EnumerableUtil.ContainsIgnoreCase(apiSourcePaths, d)).ToArray();

			foreach (var directory in obsoleteDirectories)
			{
				TryDeleteDirectory(directory);
			}
		}

		/// <summary>
		/// Failures are logged, not thrown, so one directory that cannot be deleted does not stop
		/// the sync.
		/// </summary>
		private void TryDeleteDirectory(string path)
		{
			try
			{
				if (fileSystem.DirectoryExists(path))
				{
					fileSystem.DeleteDirectory(path);
				}
			}
			catch (Exception e)
			{
				logger.ErrorException($"Could not delete directory '{path}'", e);
			}
		}
	}
}
