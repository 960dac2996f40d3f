/*
 * Reports a completed merge with its conflict counts. The event is named by merge type and exposed
 * to analytics under that same name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public class MergeSuccessfulEvent : IApplicationEvent, IAnalyticsEvent
    {
        private readonly int modelConflicts;
        private readonly int fileConflicts;

        /// <summary>
        /// Counts are stored as given and the name is resolved right away, so an unknown merge type
        /// fails here rather than in ToDictionary.
        /// </summary>
        public MergeSuccessfulEvent(MergeType mergeType, int modelConflicts, int fileConflicts)
        {
            this.modelConflicts = modelConflicts;
            this.fileConflicts = fileConflicts;
            ApplicationEventType = GetEventName(mergeType);
        }

        public string ApplicationEventType { get; }

        // the same name when it is sent as an analytics event
        public string EventType => ApplicationEventType;

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "model_conflicts", modelConflicts.ToString() },
                { "file_conflicts", fileConflicts.ToString() }
            };
        }

        /// <summary>
        /// Example: a Reversed merge with 2 model conflicts and 1 file conflict is named
        /// "REVERSE_MERGE_SUCCESSFUL" and yields "2" and "1".
        /// </summary>
        private static string GetEventName(MergeType mergeType)
        {
            switch (mergeType)
            {
                case MergeType.Normal:
                    return "MERGE_SUCCESSFUL";
                case MergeType.Reversed:
                    return "REVERSE_MERGE_SUCCESSFUL";
                default:
                    throw new InvalidEnumArgumentException(nameof(mergeType), (int)mergeType, typeof(MergeType));
            }
        }
    }
}
