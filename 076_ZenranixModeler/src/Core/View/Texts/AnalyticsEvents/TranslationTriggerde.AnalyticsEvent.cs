/*
 * Defines three analytics event types for translation actions, each giving a fixed event type
 * string and a dictionary payload. The edited and applied events carry no data and return a new
 * empty dictionary on each call. The triggered event stores the source and destination language
 * passed at construction and reports them under two keys.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Texts.AnalyticsEvents
{
    class TranslationEditedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "TRANSLATION_EDITED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }

    }

    class TranslationsAppliedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "TRANSLATIONS_APPLIED";
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }

    public class TranslationTriggeredAnalyticsEvent : IAnalyticsEvent
    {
        public TranslationTriggeredAnalyticsEvent(string sourceLanguage, string destinationLanguage)
        {
            this.sourceLanguage = sourceLanguage;
            this.destinationLanguage = destinationLanguage;
        }

        public string EventType => "TRANSLATION_TRIGGERED";

        /// <summary>
        /// A new dictionary is built on every call, so changing the returned map never alters the
        /// event; null language codes are stored as null values.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>() {
                { "source_language", sourceLanguage },
                { "destination_language", destinationLanguage }
            };
        }

        private readonly string sourceLanguage;
        private readonly string destinationLanguage;
    }
}
