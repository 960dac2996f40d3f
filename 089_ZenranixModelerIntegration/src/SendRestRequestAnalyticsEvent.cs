/*
 * Records one sent REST request as an analytics event. It holds the document and request ids plus
 * the request and response details as plain strings. Callers read EventType for the key and
 * ToDictionary for the payload.
 */
using Zenranix.Modeler.Analytics.Events;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    public class SendRestRequestAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Guid documentId;
        private readonly Guid requestId;
        private readonly string authenticationType;
        private readonly string httpMethod;
        private readonly string headers;
        private readonly string url;
        private readonly string status;
        private readonly string content;

        /// <summary>
        /// The strings are stored as given. None of them is checked, trimmed or shortened.
        /// </summary>
        public SendRestRequestAnalyticsEvent(Guid documentId, Guid requestId, string authenticationType, string httpMethod, string headers, string url, string status, string content)
        {
            this.documentId = documentId;
            this.requestId = requestId;
            this.authenticationType = authenticationType;
            this.httpMethod = httpMethod;
            this.headers = headers;
            this.url = url;
            this.status = status;
            this.content = content;
        }

        public string EventType => "SEND_REST_REQUEST";

        /// <summary>
        /// Builds a fresh dictionary on each call, with the two Guids in their default hyphenated
        /// form. A null string argument becomes a null value under its key.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["document_id"] = documentId.ToString(),
                ["request_id"] = requestId.ToString(),
                ["authentication_type"] = authenticationType,
                ["http_method"] = httpMethod,
                ["headers"] = headers,
                ["url"] = url,
                ["status"] = status,
                ["content"] = content
            };
        }
    }
}
