/*
 * Analytics event for the assist menu closing, carrying only its event type and an empty payload
 * dictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    internal class AssistMenuClosedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "ASSIST_MENU_CLOSED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }

    }
}
