/*
 * Analytics event that lists pane names. Json.NET serializes the whole list into one JSON array
 * string under "names", so the payload stays flat string pairs. A null list becomes the text null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Core.View.Analytics
{
    public class PanesLayoutLoadedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly IList<string> names;

        internal const string PANES_LAYOUT_LOADED = "PANES_LAYOUT_LOADED";

        public string EventType => PANES_LAYOUT_LOADED;

        public PanesLayoutLoadedAnalyticsEvent(IList<string> names)
        {
            this.names = names;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["names"] = JsonConvert.SerializeObject(names)
            };
        }
    }
}
