/*
 * Reports a canceled merge. It holds the merge parameters and the cancellation reason until
 * ToDictionary turns them into six string entries. It implements only IApplicationEvent, not
 * IAnalyticsEvent.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    public class MergeCanceledEvent : IApplicationEvent
    {
        private readonly MergeParameters mergeParameters;
        private readonly MergeCancellationReason reason;

        public MergeCanceledEvent(MergeParameters mergeParameters, MergeCancellationReason reason)
        {
            this.mergeParameters = mergeParameters;
            this.reason = reason;
        }

        public string ApplicationEventType => "MERGE_CANCELED";

        /// <summary>
        /// Reads SelectedBranch, StartCommit and EndCommit at call time, so they must be set by
        /// then. Booleans render as "True" or "False", and the reason enum renders as its member
        /// name.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "branch_name", mergeParameters.SelectedBranch.Name },
                { "start_revision", mergeParameters.StartCommit.Revision.ToString() },
                { "end_revision", mergeParameters.EndCommit.Revision.ToString() },
                { "is_entire_branch", mergeParameters.IsEntireBranchMerge.ToString()},
                { "is_reintegration", mergeParameters.ReintegrateBranch.ToString() },
                { "reason", reason.ToString() }
            };
        }
    }
}
