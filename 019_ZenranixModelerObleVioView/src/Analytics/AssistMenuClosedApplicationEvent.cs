/*
 * Describes the analytics event for the assist menu closing. It carries only its fixed type name
 * and no extra fields.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.View.Analytics
{
    class AssistMenuClosedApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "ASSIST_MENU_CLOSED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> {};
        }
    }
}
