/*
 * Reports a successful update with its model and file conflict counts, exposing them both as
 * properties and as strings under fixed keys.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class UpdateSuccessfulEvent : IAnalyticsEvent
    {
        public UpdateSuccessfulEvent(int modelConflicts, int fileConflicts)
        {
            ModelConflicts = modelConflicts;
            FileConflicts = fileConflicts;
        }

        public string EventType => "UPDATE_SUCCESSFUL";

        public int ModelConflicts { get; }
        public int FileConflicts { get; }

        /// <summary>
        /// Each call builds a fresh dictionary, so callers can change it without affecting the
        /// event.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"model_conflicts", ModelConflicts.ToString()},
                {"file_conflicts", FileConflicts.ToString()}
            };
        }
    }
}
