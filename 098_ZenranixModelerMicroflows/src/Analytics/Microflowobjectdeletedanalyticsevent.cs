/*
 * Analytics event for a deleted microflow object. It carries only the object's id and the
 * containing document's type and id.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectDeletedAnalyticsEvent : IAnalyticsEvent
    {
        public MicroflowObjectDeletedAnalyticsEvent(string id, string documentType, string documentId)
        {
            Id = id;
            DocumentType = documentType;
            DocumentId = documentId;
        }

        public string EventType => "MICROFLOW_OBJECT_DELETED";

        public string Id { get; }
        public string DocumentType { get; }
        public string DocumentId { get; }

        public Dictionary<string, string> ToDictionary()
        {
            // The object id is sent under "ID", while the created events use "objectId".
            return new Dictionary<string, string>
            {
                {"ID", Id},
                {"documentType", DocumentType},
                {"document_id", DocumentId}
            };
        }
    }
}
