/*
 * Builds the three package analytics scopes from a package path plus project or import details,
 * and opens each one before handing it back. Every public method first derives its values: the
 * file name through Path.GetFileName, sizes through FileInfo, and versions from
 * DistributionSettings. It then passes a constructor lambda to Open, which creates the scope and
 * calls its Open, so the started event is sent at once. The scope's Close, run by the base
 * AnalyticsScope, later sends the completed event under the same CorrelationId.
 */
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages.Analytics.Events;
using Zenranix.Modeler.Packages.Analytics.Scopes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Analytics;

[Service]
public class PackagesAnalyticsScopeFactory(Modeler.Analytics.Events.IAnalyticsEventManager eventManager) : IPackagesAnalyticsScopeFactory
{
	public IExportSolutionOperationAnalyticsScope OpenExportSolutionOperationScope(string packageFilePath, IProject project, PackageManifest packageManifest)
	{
		// Only a Document manifest counts as Solution, and every other manifest type is reported
		// as Mpk. No file size is read for export, because it arrives later through
		// ReportPackageSize.
		var packageType = packageManifest.PackageType == PackageManifest.PackageTypeEnum.Document
							  ? Events.PackageType.Solution
							  : Events.PackageType.Mpk;
		var solutionVersion = project.Settings.DistributionSettings.Version;
		var basedOnVersion = project.Settings.DistributionSettings.BasedOnVersion;
		var packageFileName = Path.GetFileName(packageFilePath);
		return Open(() => new ExportSolutionOperationAnalyticsScope(eventManager, packageFileName, packageType, solutionVersion, basedOnVersion));
	}

	public ImportPackageOperationAnalyticsScope OpenImportPackageOperationScope(string packageFilePath, bool isPrivateServerProject, string appName)
	{
		// Reading Length here means the package file must already exist when the scope is opened,
		// otherwise FileInfo throws.
		var packageFileSize = new FileInfo(packageFilePath).Length;
		var appLocation = isPrivateServerProject ? AppLocation.PrivateServer : AppLocation.TeamServer;
		var packageFileName = Path.GetFileName(packageFilePath);
		return Open(() => new ImportPackageOperationAnalyticsScope(eventManager, packageFileName, packageFileSize, appLocation, appName));
	}

	public UpgradeAppOperationAnalyticsScope OpenUpgradeSolutionPackageOperationScope(string packageFilePath, IProject project)
	{
		var packageFileSize = new FileInfo(packageFilePath).Length;
		var packageFileName = Path.GetFileName(packageFilePath);
		var solutionVersion = project.Settings.DistributionSettings.Version;
		var basedOnVersion = project.Settings.DistributionSettings.BasedOnVersion;
		return Open(() => new UpgradeAppOperationAnalyticsScope(eventManager, packageFileName, packageFileSize, solutionVersion, basedOnVersion));
	}

	private TScope Open<TScope>(Func<TScope> factory)
		where TScope : AnalyticsScope
	{
		var scope = factory();
		scope.Open();
		return scope;
	}
}
