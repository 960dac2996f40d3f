/*
 * Reports the start of a merge, named after the merge form that was used. Its dictionary describes
 * the branch, the revision range and the reintegration flag from the merge parameters. The name is
 * fixed at construction, while the dictionary values are read from the parameters later.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public class MergeInitiatedEvent : IApplicationEvent
    {
        private readonly MergeParameters mergeParameters;

        public MergeInitiatedEvent(RevMergeFormType mergeFormType, MergeParameters mergeParameters)
        {
            this.mergeParameters = mergeParameters;
            ApplicationEventType = GetEventName(mergeFormType);
        }

        public string ApplicationEventType { get; }

        /// <summary>
        /// Values come from the held MergeParameters at call time. Unlike MergeCanceledEvent, there
        /// is no is_entire_branch entry.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "branch_name", mergeParameters.SelectedBranch.Name },
                { "start_revision", mergeParameters.StartCommit.Revision.ToString() },
                { "end_revision", mergeParameters.EndCommit.Revision.ToString() },
                { "is_reintegration", mergeParameters.ReintegrateBranch.ToString() }
            };
        }

        /// <summary>
        /// Each of the four form types maps to its own name, for example PortFix to
        /// "PORT_FIX_MERGE_INITIATED". An unlisted value throws InvalidEnumArgumentException from
        /// the constructor.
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
                    throw new InvalidEnumArgumentException(nameof(mergeFormType), (int)mergeFormType, typeof(RevMergeFormType));
            }
        }
    }
}
