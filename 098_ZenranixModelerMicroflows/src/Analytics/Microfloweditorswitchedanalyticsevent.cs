/*
 * Analytics event for a switch of microflow editor. Its payload is only the editor mode, under the
 * key "mode".
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowEditorSwitchedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "MICROFLOW_EDITOR_SWITCH";

        public string Mode { get; }

        public MicroflowEditorSwitchedAnalyticsEvent(string mode)
        {
            Mode = mode;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"mode", Mode}
            };
        }
    }
}
