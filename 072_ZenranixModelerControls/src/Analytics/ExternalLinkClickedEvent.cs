using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    /// <summary>
    /// Analytics event for an external link the user opened: what the link is about (subject), the
    /// feature it was opened from, its address and, when given, a context and a correlation id.
    /// Only an event with a subject, a feature and an address is sent.
    /// </summary>
    public class ExternalLinkClickedEvent : IAnalyticsEvent
    {
        private readonly string subject;
        private readonly string feature;
        private readonly Uri uri;
        private readonly string context;
        private readonly string correlationId;

        public ExternalLinkClickedEvent(string subject, string feature, Uri uri, string context = null, string correlationId = null)
        {
            this.subject = subject;
            this.feature = feature;
            this.uri = uri;
            this.context = context;
            this.correlationId = correlationId;
        }

        public string EventType => "EXTERNAL_LINK_CLICKED";

        public bool IsValid => !string.IsNullOrEmpty(subject) && !string.IsNullOrEmpty(feature) && uri != null;

        public virtual Dictionary<string, string> ToDictionary()
        {
            var result = new Dictionary<string, string>
            {
                { "subject", subject },
                { "feature", feature },
                { "url", uri?.ToString() }
            };
            if (context != null)
            {
                result["context"] = context;
            }
            if (correlationId != null)
            {
                result["correlation_id"] = correlationId;
            }

            return result;
        }
    }
}
