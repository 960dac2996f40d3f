/*
 * Analytics event with the fixed type REVERT_ALL_CHANGES_SUCCESS and no properties. ToDictionary
 * returns a new empty dictionary on each call.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    public class RevertAllChangesSuccessfullyEvent : IAnalyticsEvent
    {
        public string EventType { get { return "REVERT_ALL_CHANGES_SUCCESS"; } }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
