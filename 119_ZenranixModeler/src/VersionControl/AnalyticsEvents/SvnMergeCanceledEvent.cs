/*
 * Holds the merge parameters and the cancellation reason until ToDictionary flattens them into
 * string fields, sent under the MERGE_CANCELED event type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    /// <summary>
    /// Analytics event raised when a Subversion merge is canceled, with the reason and the merged revisions.
    /// </summary>
    internal class SvnMergeCanceledEvent : IAnalyticsEvent
    {
        private readonly SvnMergeParameters mergeParameters;

        private readonly MergeCancellationReason reason;

        public SvnMergeCanceledEvent(SvnMergeParameters mergeParameters, MergeCancellationReason reason)
        {
            this.mergeParameters = mergeParameters;
            this.reason = reason;
        }

        public string EventType => "MERGE_CANCELED";

        public Dictionary<string, string> ToDictionary()
        {
            // The revisions and the reintegration flag are formatted through string interpolation,
            // so the flag becomes True or False. The branch name goes in as it is, and the reason
            // as its enum name.
            return new Dictionary<string, string>
            {
                {"branch_name", mergeParameters.SelectedBranch.Name},
                {"start_revision", $"{mergeParameters.StartCommit.Revision}"},
                {"end_revision", $"{mergeParameters.EndCommit.Revision}"},
                {"is_reintegration", $"{mergeParameters.ReintegrateBranch}"},
                {"reason", reason.ToString()}
            };
        }
    }
}
