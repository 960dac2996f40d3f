/*
 * Analytics event for a property change made in a pane or a dialog. The constructor fills the
 * payload once. Name and category are added only when they are given, while type, context and
 * document_type are always set, even when the value is null. ToDictionary returns that same
 * dictionary instance every time, so a caller that changes it changes the event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Action = System.Action;

namespace Zenranix.Modeler.Core.View.Analytics
{
    public class PropertyChangedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "PROPERTY_CHANGED";
        private readonly Dictionary<string, string> eventPayload = new Dictionary<string, string>();

        public PropertyChangedAnalyticsEvent(Context context, string objectType, string documentType, string propertyName = null, string propertyGroup = null)
        {
            if (propertyName != null)
            {
                eventPayload["name"] = propertyName;
            }

            if (propertyGroup != null)
            {
                eventPayload["category"] = propertyGroup;
            }

            eventPayload["type"] = objectType;
            eventPayload["context"] = context.GetCaption();
            eventPayload["document_type"] = documentType;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return eventPayload;
        }

        public enum Context
        {
            [Description("pane")]
            Pane,
            [Description("dialog")]
            Dialog   
        }
    }
}
