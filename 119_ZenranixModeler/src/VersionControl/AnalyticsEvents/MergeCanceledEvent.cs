using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents {
	/// <summary>
	/// Note: This is only used in the merge gui cancel operation, other methods of merging (e.g. command line)
	/// might raise this event, given how it's used currently in the analysis, but will not be augmented with additional data.
	/// </summary>
	public class MergeCanceledEvent : IAnalyticsEvent {
		private readonly Branches.MergeParameters mergeParameters;
		private readonly MergeCancellationReason reason;

		public MergeCanceledEvent(Branches.MergeParameters mergeParameters, MergeCancellationReason reason) {
			this.mergeParameters = mergeParameters;
			this.reason = reason;
		}

		public string EventType { get { return "MERGE_CANCELED"; } }

		/// <summary>
		/// Every nested member of mergeParameters must be non-null, or building this dictionary
		/// throws.
		/// </summary>
		public Dictionary<string, string> ToDictionary() {
			return new Dictionary<string, string> {
				{"branch_name", this.mergeParameters.SelectedBranch.Name},
				{"start_revision", this.mergeParameters.StartCommit.Revision.ToString()},
				{"end_revision", this.mergeParameters.EndCommit.Revision.ToString()},
				{"is_entire_branch", this.mergeParameters.IsEntireBranchMerge.ToString()},
				{"is_reintegration", this.mergeParameters.ReintegrateBranch.ToString()},
				{"reason", this.reason.ToString()}
			};
		}
	}
}
