/*
 * Analytics event for a property search: it reports type PROPERTY_SEARCHED with the searched text
 * under the key "name", and PropertiesViewModel raises it only for non-empty filter text.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class PropertySearchedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string searchText;

        public PropertySearchedAnalyticsEvent(string searchText)
        {
            this.searchText = searchText;
        }

        public string EventType => "PROPERTY_SEARCHED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["name"] = searchText
            };
        }
    }
}
