/*
 * Base for document-level events. It reports the module, the document, the document type and the
 * timestamp in milliseconds. Unlike the module base, the ids here are strings that are passed
 * through as they are. They start as null!, so the caller must set them before ToDictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal abstract class ProjectModelAnalyticsEventBase : IAnalyticsEvent
{
    private const int MILLISECONDS_PER_SECOND = 1000;
    protected abstract string GetEventIdValue();

    public string DocumentId { get; set; } = null!;
    public RecommendationAnalyticsDocumentType DocumentType { get; set; }
    public string ModuleId { get; set; } = null!;
    public string EventType => GetEventIdValue();
    public long PayloadTimestampUtcSeconds { get; set; }

    public virtual Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>()
        {
            ["pb_payload_timestamp"] = (PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND).ToString(),
            ["pb_module_id"] = ModuleId,
            ["pb_document_id"] = DocumentId,
            ["pb_document_type"] = DocumentType.ToString(),
        };
    }
}
