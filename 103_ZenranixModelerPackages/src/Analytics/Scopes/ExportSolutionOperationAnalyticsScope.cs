/*
 * Analytics scope around a solution export. Open sends the started event with the values fixed at
 * construction. Close sends the completed event with the shared CorrelationId, the base Result and
 * Reason, and the size. The size is the only mutable state and is set through ReportPackageSize
 * between those two calls; if it is never reported, the completed event carries 0.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Packages.Analytics.Events;

namespace Zenranix.Modeler.Packages.Analytics.Scopes;

public class ExportSolutionOperationAnalyticsScope : AnalyticsScope, IExportSolutionOperationAnalyticsScope
{
	private readonly string packageFileName;
	private readonly Events.PackageType packageType;
	private readonly string solutionVersion;
	private readonly string basedOnVersion;

	private long packageFileSize;

	public ExportSolutionOperationAnalyticsScope(
		IAnalyticsEventManager eventManager,
		string packageFileName,
		Events.PackageType packageType,
		string solutionVersion,
		string basedOnVersion) :
		base(eventManager)
	{
		this.packageFileName = packageFileName;
		this.packageType = packageType;
		this.solutionVersion = solutionVersion;
		this.basedOnVersion = basedOnVersion;
	}

	public override void Open()
		=> SendEvent(new ExportPackageOperationStartedEvent(CorrelationId, packageFileName, packageType, solutionVersion, basedOnVersion));

	protected override void Close()
		=> SendEvent(new ExportPackageOperationCompletedEvent(CorrelationId, packageFileSize, Result, Reason));

	public void ReportPackageSize(long packageFileSize)
		=> this.packageFileSize = packageFileSize;
}
