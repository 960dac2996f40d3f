/*
 * Analytics event for one drag of microflow objects. It records how many objects moved, their
 * type, and the document and project they belong to.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectMovedAnalyticsEvent : IAnalyticsEvent
    {
        public int Count { get; }
        public string Type { get; }
        public string DocumentType { get; }
        public string DocumentId { get; }
        public string ProjectId { get; }

        public MicroflowObjectMovedAnalyticsEvent(int count, string type, string documentType, string documentId, string projectId)
        {
            Count = count;
            Type = type;
            DocumentType = documentType;
            DocumentId = documentId;
            ProjectId = projectId;
        }

        public string EventType => "MICROFLOW_OBJECT_MOVED";

        public Dictionary<string, string> ToDictionary()
        {
            // Type is null when more than one object moved, and it stays null in the dictionary.
            // The count is sent as a decimal string.
            return new Dictionary<string, string>
            {
                {"count", Count.ToString()},
                {"type", Type},
                {"documentType", DocumentType},
                {"document_id", DocumentId},
                {"projectId", ProjectId}
            };
        }
    }
}
