/*
 * Analytics event recorded when an SVN merge is started. The constructor picks the event type name
 * once from the merge form type. ToDictionary then reports the selected branch name, the start and
 * end revisions and the reintegration flag, each as a string taken from the stored merge
 * parameters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class SvnMergeInitiatedEvent : IAnalyticsEvent
    {
        private readonly SvnMergeParameters mergeParameters;

        /// <summary>
        /// An unmapped form type throws from GetEventName here, so no event is ever built without a
        /// type name.
        /// </summary>
        public SvnMergeInitiatedEvent(RevMergeFormType mergeFormType, SvnMergeParameters mergeParameters)
        {
            this.mergeParameters = mergeParameters;
            EventType = GetEventName(mergeFormType);
        }

        public string EventType { get; }

        /// <summary>
        /// Values are read from the parameters each time this is called. Revisions and the flag use
        /// default formatting, so a reintegration shows as "True".
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"branch_name", mergeParameters.SelectedBranch.Name},
                {"start_revision", $"{mergeParameters.StartCommit.Revision}"},
                {"end_revision", $"{mergeParameters.EndCommit.Revision}"},
                {"is_reintegration", $"{mergeParameters.ReintegrateBranch}"},
            };
        }

        /// <summary>
        /// Four form types map to fixed names; for example, PortFix gives PORT_FIX_MERGE_INITIATED.
        /// </summary>
        private static string GetEventName(RevMergeFormType mergeFormType)
        {
            switch (mergeFormType)
            {
                case RevMergeFormType.Wizard:
                    return "MERGE_INITIATED";
                case RevMergeFormType.PortFix:
                    return "PORT_FIX_MERGE_INITIATED";
                case RevMergeFormType.Feature:
                    return "FEATURE_MERGE_INITIATED";
                case RevMergeFormType.Advanced:
                    return "ADVANCE_MERGE_INITIATED";
                default:
                    // Any other value, such as one cast from an out-of-range int, throws with the
                    // value as it was given.
                    throw new InvalidEnumArgumentException(nameof(mergeFormType), (int) mergeFormType, typeof(RevMergeFormType));
            }
        }
    }
}
