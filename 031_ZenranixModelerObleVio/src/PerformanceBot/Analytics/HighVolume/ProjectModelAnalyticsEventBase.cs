/*
 * Serves as the base for document-level high-volume events. It holds module and document ids as
 * strings plus the document type, and serializes them with the timestamp scaled from seconds to
 * milliseconds. Subclasses supply only GetEventIdValue, which EventType calls on every read.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    abstract class ProjectModelAnalyticsEventBase : IHighVolumeAnalyticsEvent
    {
        const int MILLISECONDS_PER_SECOND = 1000;

        public string DocumentId { get; set; }
        public RecommendationAnalyticsDocumentType DocumentType { get; set; }
        /// <summary>
        /// Passed to the payload exactly as stored, so a null id stays null in the map.
        /// </summary>
        public string ModuleId { get; set; }
        public string EventType => GetEventIdValue();
        public long PayloadTimestampUtcSeconds { get; set; }

        public virtual Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "pb_payload_timestamp", PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND },
                { "pb_module_id", ModuleId },
                { "pb_document_id", DocumentId },
                { "pb_document_type", DocumentType.ToString() },
            };
        }
        
        protected abstract string GetEventIdValue();
    }
}
