/*
 * Completion event for an app upgrade scope, carrying the final versions and the two conflict
 * counts that the scope collected while the upgrade ran.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class UpgradeAppOperationCompletedEvent : OperationCompletedEvent
{
	private readonly string solutionVersion;
	private readonly string basedOnVersion;
	private readonly int mprConflicts;
	private readonly int fileConflicts;

	public UpgradeAppOperationCompletedEvent(
		string correlationId,
		ScopeResult result,
		string reason,
		string solutionVersion,
		string basedOnVersion,
		int mprConflicts,
		int fileConflicts)
		: base(correlationId, result, reason)
	{
		this.solutionVersion = solutionVersion;
		this.basedOnVersion = basedOnVersion;
		this.mprConflicts = mprConflicts;
		this.fileConflicts = fileConflicts;
	}

	public override string EventType => "APP_UPGRADE_COMPLETED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);
		// After an uncaught failure only the base fields are sent, and the versions and conflict
		// counts are left out.
		if (Result == ScopeResult.UncaughtFailure)
			return;

		map.AddIfNotEmpty("solution_version", this.solutionVersion);
		map.AddIfNotEmpty("based_on_version", this.basedOnVersion);
		// When this point is reached, both counts are always written, so a count of zero appears
		// as "0".
		map.Add("mpr_conflicts", this.mprConflicts.ToString());
		map.Add("file_conflicts", this.fileConflicts.ToString());
	}
}
