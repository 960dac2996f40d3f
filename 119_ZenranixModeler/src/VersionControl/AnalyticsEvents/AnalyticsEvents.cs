/*
 * Defines two rebase analytics events. The conflict event reports its model and file conflict
 * counts as strings under fixed keys. The failure event passes its reason and a fixed event name
 * to the shared failed-operation base.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class RebaseConflictEvent : IAnalyticsEvent
    {
        public RebaseConflictEvent(int modelConflicts, int fileConflicts)
        {
            ModelConflicts = modelConflicts;
            FileConflicts = fileConflicts;
        }

        public string EventType => "REBASE_CONFLICT";

        public int ModelConflicts { get; }
        public int FileConflicts { get; }

        public Dictionary<string, string> ToDictionary()
        {
            // The keys match those used by the merge and update success events, so their counts
            // line up.
            return new Dictionary<string, string>
            {
                {"model_conflicts", ModelConflicts.ToString()},
                {"file_conflicts", FileConflicts.ToString()}
            };
        }
    }

    internal class RebaseFailedEvent : FailedOperationEvent
    {
        public RebaseFailedEvent(string reason) : base(reason, "REBASE_FAILED")
        {
        }
    }
}
