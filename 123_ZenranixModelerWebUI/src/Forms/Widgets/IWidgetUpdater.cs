/*
 * Widget update operations: patch a package file with an app store id and version, query the
 * latest version for an app, update it to a version in a file, and resolve app store ids for the
 * widget packages in use.
 */
using System.Collections.Generic;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public interface IWidgetUpdater
	{
    void PatchPackageFile(string path, string appstoreId, string version);
		MxVersion GetLatestVersion(string appId);
		void Update(string appId, string name, MxVersion version, string fileName);
		void DetermineAppstoreIds(IEnumerable<WebUI.WidgetPackages.WidgetPackage> usedWidgetPackages);
	}
}
