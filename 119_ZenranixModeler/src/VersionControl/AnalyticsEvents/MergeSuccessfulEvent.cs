/*
 * Records a successful merge for analytics. The constructor stores the conflict counts and fixes
 * the event name from the merge direction. ToDictionary then turns the counts into strings under
 * the same keys the rebase and update events use.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    public class MergeSuccessfulEvent : IAnalyticsEvent
    {
        private readonly int modelConflicts;
        private readonly int fileConflicts;

        public MergeSuccessfulEvent(MergeType mergeType, int modelConflicts, int fileConflicts)
        {
            this.modelConflicts = modelConflicts;
            this.fileConflicts = fileConflicts;
            // The name is resolved once at construction, so an unknown MergeType throws here
            // rather than on a later EventType read.
            EventType = GetEventName(mergeType);
        }

        public string EventType { get; }

        /// <summary>
        /// Builds a new dictionary on each call. For example, 2 model and 0 file conflicts give
        /// model_conflicts "2" and file_conflicts "0".
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"model_conflicts", modelConflicts.ToString()},
                {"file_conflicts", fileConflicts.ToString()}
            };
        }

        private static string GetEventName(MergeType mergeType)
        {
            return mergeType switch
            {
                MergeType.Normal => "MERGE_SUCCESSFUL",
                MergeType.Reverse => "REVERSE_MERGE_SUCCESSFUL",
                _ => throw new InvalidEnumArgumentException(nameof(mergeType), (int) mergeType, typeof(MergeType))
            };
        }
    }
}
