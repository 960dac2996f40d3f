/*
 * Passes an extension's analytics event to the IDE's analytics event manager. The manager receives
 * a factory rather than an event, so the event object is only built when the manager invokes it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Sends an extension's analytics event through the IDE's analytics, under the event name the
    /// extension gives and with its data as the event's values.
    /// </summary>
    [Service]
    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public AnalyticsService(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        public void SendEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            // The event keeps a reference to the extension's dictionary, so changes the extension
            // makes to it before the event's data is read are included.
            analyticsEventManager.SendEvent(() => new ExtensionAnalyticsEvent(eventName, eventData));
        }

        private sealed class ExtensionAnalyticsEvent : IAnalyticsEvent
        {
            private readonly Dictionary<string, string> eventData;

            public ExtensionAnalyticsEvent(string eventType, Dictionary<string, string> eventData)
            {
                EventType = eventType;
                this.eventData = eventData;
            }

            public string EventType { get; }

            /// <summary>
            /// Null data gives an empty dictionary. Otherwise the data is copied, so whoever reads
            /// the event can't alter the extension's dictionary.
            /// </summary>
            public Dictionary<string, string> ToDictionary() =>
                eventData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(eventData);
        }
    }
}
