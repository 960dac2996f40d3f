/*
 * Opens analytics scopes for solution export, package import and app upgrade. Each method takes
 * the package path plus the context the started event needs, and the implementation returns the
 * scope already opened.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages.Analytics.Scopes;

namespace Zenranix.Modeler.Packages.Analytics;

public interface IPackagesAnalyticsScopeFactory
{
	IExportSolutionOperationAnalyticsScope OpenExportSolutionOperationScope(string packageFilePath, IProject project, PackageManifest packageManifest);

	ImportPackageOperationAnalyticsScope OpenImportPackageOperationScope(string packageFilePath, bool isPrivateServerProject, string appName);

	UpgradeAppOperationAnalyticsScope OpenUpgradeSolutionPackageOperationScope(string packageFilePath, IProject project);
}
