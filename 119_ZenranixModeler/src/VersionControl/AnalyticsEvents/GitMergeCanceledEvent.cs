/*
 * Analytics event for a canceled Git merge, sent under a fixed type name. It reports the branch
 * name, the entire-branch and reintegration flags and the reason as strings, reading the held
 * merge parameters only when ToDictionary runs.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
	internal class GitMergeCanceledEvent : IAnalyticsEvent
	{
		private readonly IMergeParameters mergeParameters;

		private readonly MergeCancellationReason reason;

		public GitMergeCanceledEvent(IMergeParameters mergeParameters, MergeCancellationReason reason)
		{
			this.mergeParameters = mergeParameters;
			this.reason = reason;
		}

		public string EventType => "MERGE_CANCELED_GIT";

		/// <summary>
		/// The flags become "True" or "False" through ToString, and SelectedBranch must not be null
		/// here.
		/// </summary>
		public Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			{
				{ "branch_name", this.mergeParameters.SelectedBranch.Name },
				{ "is_entire_branch", this.mergeParameters.IsEntireBranchMerge.ToString() },
				{ "is_reintegration", this.mergeParameters.ReintegrateBranch.ToString() },
				{ "reason", this.reason.ToString() }
			};
		}
	}
}
