/*
 * Builds app store module components like the other scanner, but reads an MPR project through a
 * dynamic navigator that looks up each module's properties by name. A module is included only when
 * its FromAppStore value could be read and is true.
 */
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.Purl;
using CycloneDX.Models;
using Zenranix.Governance.Project.Mpr;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Governance.Project.Mpr.Navigators;
using Zenranix.Governance.CycloneDX;

namespace Zenranix.Modeler.Governance.Marketplace
{
	[Service]
	public class MprAppStoreModuleScanner : IMprProjectScanner
	{
		public string Name => "Legacy App Store Module Scanner";

		public void Execute(Bom bom, IMprProject project)
		{
			dynamic navigator = new MprNavigator(project.Project);
			foreach (var module in navigator.Project.Modules)
			{
				Option<bool> isModuleFromAppStore = MprNavigator.TryGetValue<bool>(module, "FromAppStore");
				if (isModuleFromAppStore.HasValue && isModuleFromAppStore.Value)
				{
					Option<string> appStoreVersion = MprNavigator.TryGetValue<string>(module, "AppStoreVersion");
					Option<string> appStoreGuid = MprNavigator.TryGetValue<string>(module, "AppStoreGuid");
					Option<string> appStoreVersionGuid = MprNavigator.TryGetValue<string>(module, "AppStoreVersionGuid");
					// A version read as an empty string is turned into null, so the component and
					// package URL carry no version.
					var version = appStoreVersion.HasValue && string.IsNullOrEmpty(appStoreVersion.Value) ? null : appStoreVersion.Value;
					var qualifiers = new Dictionary<string, string>
					{
						{
							"type",
							"module"
						}
					};
					// Each GUID qualifier is added only when its property could be read, so a
					// package URL may hold just the type qualifier.
					if (appStoreGuid.HasValue)
					{
						qualifiers.Add("appStoreGuid", appStoreGuid.Value);
					}

					if (appStoreVersionGuid.HasValue)
					{
						qualifiers.Add("appStoreVersionGuid", appStoreVersionGuid.Value);
					}

					var moduleIdentifier = new PackageUrl(
						type: GovernanceConstants.ZenranixPackageUrlType,
						name: (string)module.Name,
						version: version,
						qualifiers: qualifiers);

					var component = SbomUtils.CreateComponent(
						name: (string)module.Name,
						version: version,
						purlString: moduleIdentifier.ToString());
					bom.Components.Add(component);
				}
			}
		}
	}
}
