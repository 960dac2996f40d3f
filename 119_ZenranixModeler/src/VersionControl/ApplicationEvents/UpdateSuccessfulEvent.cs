/*
 * Reports a finished update together with its model and file conflict counts.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    internal class UpdateSuccessfulEvent : IApplicationEvent
    {
        public string ApplicationEventType => "UPDATE_SUCCESSFUL";

        public UpdateSuccessfulEvent(int modelConflicts, int fileConflicts)
        {
            ModelConflicts = modelConflicts;
            FileConflicts = fileConflicts;
        }

        public int ModelConflicts { get; }
        public int FileConflicts { get; }

        /// <summary>
        /// Counts render as decimal strings: 3 model and 0 file conflicts give "model_conflicts" =
        /// "3" and "file_conflicts" = "0".
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "model_conflicts", this.ModelConflicts.ToString() },
                { "file_conflicts", this.FileConflicts.ToString() }
            };
        }
    }
}
