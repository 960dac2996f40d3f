/*
 * Records a change of the optimized web client setting, reporting the previous and new modes by
 * their enum member names. It has no base class, so no deployment id, duration or platform is
 * sent.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.WebUI.Projects;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Web
{
    public class UseOptimizedClientSettingChangedEvent : IAnalyticsEvent
    {
        public UseOptimizedClient PreviousMode { get; }
        public UseOptimizedClient NewMode { get; }

        public UseOptimizedClientSettingChangedEvent(UseOptimizedClient previousMode, UseOptimizedClient newMode)
        {
            PreviousMode = previousMode;
            NewMode = newMode;
        }

        public string EventType => "USE_OPTIMIZED_CLIENT_SETTING_CHANGED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                { "previous_mode", Enum.GetName(typeof(UseOptimizedClient), PreviousMode) },
                { "new_mode", Enum.GetName(typeof(UseOptimizedClient), NewMode) },
            };
        }
    }
}
