/*
 * Adds one CycloneDX component to the bill of materials for each source module the project marks
 * as coming from the app store. Each component carries the module name, its store version, and a
 * package URL whose qualifiers hold the module's store identifiers.
 */
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.Purl;
using CycloneDX.Models;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using IModule = Zenranix.Modeler.Core.IModule;
using Zenranix.Governance.CycloneDX;

namespace Zenranix.Modeler.Governance.Marketplace
{
	[Service]
	public class MarketplaceModuleScanner : IAppScanner
	{
		public string Name => "App Store Module Scanner";

		public void Execute(Bom bom, IProject project)
		{
			// Components are appended in the order the project returns the filtered modules.
			IEnumerable<IModule> appStoreModules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.FromAppStore);
			foreach (IModule module in appStoreModules)
			{
				AddAppStoreModuleComponent(bom, module);
			}
		}

		private static void AddAppStoreModuleComponent(Bom bom, IModule appStoreModule)
        {
			// An empty version becomes null, so neither the package URL nor the component gets an
			// empty version.
			var appStoreVersion = string.IsNullOrEmpty(appStoreModule.AppStoreVersion) ? null : appStoreModule.AppStoreVersion;
			var qualifiers = new Dictionary<string, string>
			{
				{ "type", "module" },
				{ "appStoreGuid", appStoreModule.AppStoreGuid },
				{ "appStoreVersionGuid", appStoreModule.AppStoreVersionGuid }
			};
			// Only the package id is optional; both GUID qualifiers are always written.
			if(!String.IsNullOrEmpty(appStoreModule.AppStorePackageId))
            {
				qualifiers.Add("appStorePackageId", appStoreModule.AppStorePackageId);
			}
			var moduleIdentifier = new PackageUrl(
				type: GovernanceConstants.ZenranixPackageUrlType,
				name: appStoreModule.Name,
				version: appStoreVersion,
				qualifiers: qualifiers);

			var component = SbomUtils.CreateComponent(
					name: appStoreModule.Name,
					version: appStoreVersion,
					purlString: moduleIdentifier.ToString());
			bom.Components.Add(component);
		}
	}
}
