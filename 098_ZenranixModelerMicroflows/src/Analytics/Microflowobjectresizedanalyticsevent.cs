/*
 * Analytics event for a resized microflow object. It records the object's type, its document and
 * project, and whether its area shrank or grew.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectResizedAnalyticsEvent : IAnalyticsEvent
    {
        public string Type { get; }
        public string DocumentType { get; }
        public string DocumentId { get; }
        public string ProjectId { get; }
        public string Change { get; }

        public MicroflowObjectResizedAnalyticsEvent(string type, string documentType, string documentId, string projectId, string change)
        {
            Type = type;
            DocumentType = documentType;
            DocumentId = documentId;
            ProjectId = projectId;
            Change = change;
        }

        public string EventType => "MICROFLOW_OBJECT_RESIZED";

        public Dictionary<string, string> ToDictionary()
        {
            // Only the direction of the change is sent. The actual sizes are never part of the
            // payload.
            return new Dictionary<string, string>
            {
                {"type", Type},
                {"documentType", DocumentType},
                {"document_id", DocumentId},
                {"projectId", ProjectId},
                {"change", Change}
            };
        }
    }
}
