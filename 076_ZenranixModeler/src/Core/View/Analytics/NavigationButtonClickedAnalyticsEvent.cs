/*
 * Analytics event for a navigation button click. Its payload has a single "direction" entry taken
 * from the direction's GetCaption. ToDictionary builds a new dictionary on each call, so a caller
 * can change the result without affecting the event.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Analytics
{
    public class NavigationButtonClickedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "NAVIGATION_BUTTON_CLICKED";

        private readonly NavigationDirection navigationDirection;

        public NavigationButtonClickedAnalyticsEvent(NavigationDirection navigationDirection)
        {
            this.navigationDirection = navigationDirection;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["direction"] = navigationDirection.GetCaption()
            };
        }
    }
}
