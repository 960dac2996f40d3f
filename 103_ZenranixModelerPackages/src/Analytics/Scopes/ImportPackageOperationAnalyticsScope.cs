/*
 * Analytics scope around a package import. Open sends the started event from the values given at
 * construction. During the import, ReportAppBasedOnVersion can record the app's based-on version.
 * Close then sends that version with the base Result and Reason under the same CorrelationId. A
 * version reported after Close is not sent.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Packages.Analytics.Events;

namespace Zenranix.Modeler.Packages.Analytics.Scopes;

public class ImportPackageOperationAnalyticsScope : AnalyticsScope
{
	private readonly string packageFileName;
	private readonly long packageFileSize;
	private readonly AppLocation appLocation;
	private readonly string appName;

	private string basedOnVersion;

	public ImportPackageOperationAnalyticsScope(
		IAnalyticsEventManager eventManager,
		string packageFileName,
		long packageFileSize,
		AppLocation appLocation,
		string appName)
		: base(eventManager)
	{
		this.packageFileName = packageFileName;
		this.packageFileSize = packageFileSize;
		this.appLocation = appLocation;
		this.appName = appName;
	}

	public override void Open()
		=> SendEvent(new ImportPackageOperationStartedEvent(CorrelationId, packageFileName, packageFileSize, appLocation, appName));

	public void ReportAppBasedOnVersion(string version)
		=> this.basedOnVersion = version;

	protected override void Close()
		=> SendEvent(new ImportPackageOperationCompletedEvent(CorrelationId, Result, Reason, basedOnVersion));
}
