/*
 * Flags App Store modules in a project whose versions this modeler does not accept, adding one
 * problem for each such module. Check walks a fixed table of module names and finds each one among
 * the project's ordered App Store modules. It then resolves the module's package id and tests its
 * version against a threshold kept for that package. The problem is an error if the app has native
 * navigation profiles, and a warning otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using ProjectUtil = Zenranix.Modeler.WebUI.Projects.ProjectUtil;
using VersionUtil = Zenranix.Modeler.Utility.Versioning.VersionUtil;

namespace Zenranix.Modeler.WebUI
{
	[Service]
	public class ModuleVersionCheck : IProjectCheck
	{
		public int Weight
		{
			get { return 3; }
		}

		private const string NATIVE_MOBILE_RESOURCES_PACKAGE_ID = "109513";
		private const string NANOFLOW_COMMONS_PACKAGE_ID = "109515";

		/// <summary>
		/// Maps a package id to its threshold version; a package missing from this map is never
		/// flagged.
		/// </summary>
		private static readonly IDictionary<string, string> BROKEN_MODULE_VERSIONS =
			new Dictionary<string, string>() {
				{ NATIVE_MOBILE_RESOURCES_PACKAGE_ID, "8.99.99" },
				{ NANOFLOW_COMMONS_PACKAGE_ID, "4.99.99" }
			};

		/// <summary>
		/// Two module names share the Native Mobile Resources package id, so both are tested
		/// against the same threshold and reported under the same display name.
		/// </summary>
		private static readonly IEnumerable<(string moduleName, string packageId, string moduleDisplayName)>                MODULES_TO_CHECK            =
			new List<(string moduleName, string packageId, string moduleDisplayName)> {
				(moduleName: "NanoflowCommons", packageId: NANOFLOW_COMMONS_PACKAGE_ID, moduleDisplayName: "Nanoflow Commons"),
				(moduleName: "NativeMobileResources", packageId: NATIVE_MOBILE_RESOURCES_PACKAGE_ID, moduleDisplayName: "Native Mobile Resources"),
				(moduleName: "NativeMobileActions", packageId: NATIVE_MOBILE_RESOURCES_PACKAGE_ID, moduleDisplayName: "Native Mobile Resources"),
			};

		public void Check(IProject project, Zenranix.Modeler.Projects.Changes.ProjectChanges changes, Modeler.Common.IProblems problems, System.Threading.CancellationToken cancellationToken)
		{
			MODULES_TO_CHECK.ForEach(moduleInfo =>
			{
				// Only source or protected modules from the App Store are considered, and the
				// first whose name matches exactly is used.
				var module = project.GetOrderedModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.FromAppStore)
					.FirstOrDefault(m => m.Name == moduleInfo.moduleName);
				
				if (module == null) {
					return;
				}

				// Prefers the package id stored on the module and falls back to the table's id
				// when that is null or empty; for example, NativeMobileActions with no stored id
				// is checked against 8.99.99.
				if (IsBrokenModuleVersion(!string.IsNullOrEmpty(module.AppStorePackageId) ? module.AppStorePackageId : moduleInfo.packageId, module.AppStoreVersion)) {
					var error = ProblemDescriptions.CE4271__VERSION_MODULE_NOT_COMPATIBLE_WITH_THIS_ZENRANIX_VERSION(module.AppStoreVersion, module.Name, moduleInfo.moduleDisplayName);
					// An app with at least one native navigation profile gets a blocking error;
					// otherwise the same description is added only as a warning.
					if(ProjectUtil.GetNavigation(project).NativeProfiles.Any()) {
						problems.AddError(error);
					} else {
						problems.AddWarning(error);
					}
				}
			});
		}

		private static bool IsBrokenModuleVersion(string packageId, string appStoreVersion)
		{
			if (!BROKEN_MODULE_VERSIONS.ContainsKey(packageId)) {
				return false;
			}
			
			var brokenVersionParts = VersionUtil.GetParts(BROKEN_MODULE_VERSIONS[packageId]);
			var usedVersionParts = VersionUtil.GetParts(appStoreVersion);
			// Both versions are split into parts by VersionUtil, and a non-negative comparison of
			// the threshold against the used version marks the module as broken.
			return VersionUtil.CompareParts(brokenVersionParts, usedVersionParts) >= 0;
		}

		/// <summary>
		/// The check keeps no per-project state, so there is nothing to reset when a project
		/// closes.
		/// </summary>
		public void OnProjectClosed() { }
	}
}
