/*
 * Base for events about a single recommendation. It combines the use-case fields from its parent
 * with the inspection, module, document and location identity fields. Subclasses supply only the
 * event name and any extra keys.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal abstract class IssueAnalyticsEventBase : UseCaseAnalyticsEventBase
{
    public Guid InspectionId { get; set; }
    public Guid ModuleId { get; set; }
    public Guid DocumentId { get; set; }
    public RecommendationAnalyticsDocumentType DocumentType { get; set; }
    public Guid LocationId { get; set; }
    public RecommendationAnalyticsCauseLocationType LocationType { get; set; }

    public override Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> thisDictionary = new()
        {
            ["pb_inspection_id"] = InspectionId.ToString(),
            ["pb_module_id"] = ModuleId.ToString(),
            ["pb_document_id"] = DocumentId.ToString(),
            ["pb_document_type"] = DocumentType.ToString(),
            ["pb_location_id"] = LocationId.ToString(),
            ["pb_location_type"] = LocationType.ToString(),
        };
        var dictionary = base.ToDictionary();
        // The base dictionary is created fresh on each call, so merging into it needs no copy.
        // None of these keys appear among the base class's keys.
        dictionary.AddRange(thisDictionary);
        return dictionary;
    }
}
