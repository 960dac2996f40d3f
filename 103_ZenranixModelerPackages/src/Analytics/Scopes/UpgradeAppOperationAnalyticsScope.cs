/*
 * Analytics scope around an app upgrade. The versions start with the project's values passed in by
 * the factory and are sent in the started event. The Report methods can then replace the versions
 * and set the conflict counts, and Close sends whatever the scope holds at that moment. Conflict
 * counts stay 0 if they are never reported, and a later call overwrites an earlier one instead of
 * adding to it.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Packages.Analytics.Events;

namespace Zenranix.Modeler.Packages.Analytics.Scopes;

public class UpgradeAppOperationAnalyticsScope : AnalyticsScope
{
	private readonly string packageFileName;
	private readonly long packageFileSize;

	private string solutionVersion;
	private string basedOnVersion;
	private int mprConflicts;
	private int fileConflicts;

	public UpgradeAppOperationAnalyticsScope(
		IAnalyticsEventManager eventManager,
		string packageFileName,
		long packageFileSize,
		string solutionVersion,
		string basedOnVersion)
		: base(eventManager)
	{
		this.packageFileName = packageFileName;
		this.packageFileSize = packageFileSize;
		this.solutionVersion = solutionVersion;
		this.basedOnVersion = basedOnVersion;
	}

	public override void Open()
		=> SendEvent(new UpgradeAppOperationStartedEvent(CorrelationId, packageFileName, packageFileSize, solutionVersion, basedOnVersion));

	public void ReportSolutionVersion(string version)
		=> solutionVersion = version;

	public void ReportBasedOnVersion(string version)
		=> this.basedOnVersion = version;

	public void ReportMprConflicts(int conflicts)
		=> mprConflicts = conflicts;

	public void ReportFileConflicts(int conflicts)
		=> fileConflicts = conflicts;

	protected override void Close()
		=> SendEvent(new UpgradeAppOperationCompletedEvent(CorrelationId, Result, Reason, this.solutionVersion, this.basedOnVersion, this.mprConflicts, this.fileConflicts));
}
