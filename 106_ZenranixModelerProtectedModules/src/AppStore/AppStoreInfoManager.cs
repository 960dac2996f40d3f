/*
 * Stores the marketplace details of add-on modules as a JSON dictionary keyed by module name. Each
 * change reads the whole file, changes the dictionary in memory and writes it back in full. Update
 * both records new details and copies the stored details onto the module, while cleanup removes
 * the entries of removed modules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ProtectedModules.AppStore
{
	/// <summary>
	/// Keeps the marketplace information of add-on modules by module name in a JSON file beside
	/// their packages ("modules/appstore-info.json" in the project directory).
	/// </summary>
	[Service]
	internal class AppStoreInfoManager : IAppStoreInfoManager
	{
		private const string ModulesFolderName = "modules";
		private const string InfoFileName = "appstore-info.json";

		private readonly IFileSystem fileSystem;

		public AppStoreInfoManager(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem;
		}

		/// <summary>
		/// Runs inside Result.CatchExceptions, so a failure to read, parse or write the file
		/// becomes a failed Result and is not thrown.
		/// </summary>
		public Result UpdateAppStoreInformation(IProject project, Option<AppStoreInfo> appStoreInfo, Module module)
		{
			return Result.CatchExceptions(() =>
			{
				var kept = Read(project);
				// When no info is given, the file is left unchanged, but the module is still
				// filled from whatever the file already holds for its name.
				if (appStoreInfo.HasValue)
				{
					kept[module.Name] = appStoreInfo.Value;
					Write(project, kept);
				}

				// The module is marked as coming from the marketplace only when the stored entry
				// has a non-empty marketplace GUID; otherwise its properties are left as they
				// were.
				if (kept.TryGetValue(module.Name, out var info) && !string.IsNullOrEmpty(info.AppStoreGuid))
				{
					module.FromAppStore = true;
					module.AppStoreGuid = info.AppStoreGuid;
					module.AppStoreVersionGuid = info.AppStoreVersionGuid;
					module.AppStoreVersion = info.AppStoreVersion;
					module.AppStorePackageId = info.AppStorePackageId;
				}
			});
		}

		public void CleanupAppStoreInfoForAddOnModules(IProject project, IEnumerable<IProtectedModule> removedModules)
		{
			// Modules without an API module give a null name and are skipped, so only named
			// modules can be cleaned up.
			var removedNames = removedModules
				.Select(m => m.ApiModule?.Name)
				.Where(name => name != null)
				.ToList();
			if (!removedNames.Any())
			{
				return;
			}

			var kept = Read(project);
			// Count runs Remove for every name and counts the names that were present; the file is
			// rewritten only when at least one entry was actually removed.
			if (removedNames.Count(name => kept.Remove(name)) > 0)
			{
				Write(project, kept);
			}
		}

		private string GetInfoFilePath(IProject project) =>
			Path.Combine(project.ProjectDir, ModulesFolderName, InfoFileName);

		private Dictionary<string, AppStoreInfo> Read(IProject project)
		{
			var path = GetInfoFilePath(project);
			if (!fileSystem.FileExists(path))
			{
				return new Dictionary<string, AppStoreInfo>();
			}

			// A missing file and a file whose JSON deserializes to null both give an empty
			// dictionary, so callers never receive null.
			return JsonConvert.DeserializeObject<Dictionary<string, AppStoreInfo>>(fileSystem.ReadAllText(path))
				?? new Dictionary<string, AppStoreInfo>();
		}

		private void Write(IProject project, Dictionary<string, AppStoreInfo> kept)
		{
			var path = GetInfoFilePath(project);
			// The modules folder is created first when missing, so the first write into a new
			// project does not fail.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			fileSystem.WriteAllText(path, JsonConvert.SerializeObject(kept, Formatting.Indented));
		}
	}
}
