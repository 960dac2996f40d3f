/*
 * Packages a language-configured analytics event. It keeps a language string and an action, and
 * reports the fixed event type LANGUAGE_CONFIGURED. It flattens both values into a two-entry
 * dictionary, turning the action into text through its caption.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Core.View.Languages.AnalyticsEvents
{
    public class LanguageConfiguredAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string language;
        private readonly LanguageConfiguredAnalyticsEventAction action;

        public LanguageConfiguredAnalyticsEvent(string language, LanguageConfiguredAnalyticsEventAction action)
        {
            this.language = language;
            this.action = action;
        }

        public string EventType => "LANGUAGE_CONFIGURED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "language", this.language }, { "action", this.action.GetCaption() } };
        }
    }
}
