/*
 * Extends the use-case payload with where one issue was found: inspection, module, document and
 * cause location. Every id and enum is serialized as a string, with enums written as their names
 * by ToString.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    abstract class IssueAnalyticsEventBase : UseCaseAnalyticsEventBase
    {
        public Guid InspectionId { get; set; }
        public Guid ModuleId { get; set; }
        public Guid DocumentId { get; set; }
        public RecommendationAnalyticsDocumentType DocumentType { get; set; }
        public Guid LocationId { get; set; }
        public RecommendationAnalyticsCauseLocationType LocationType { get; set; }

        public override Dictionary<string, object> ToDictionary()
        {
            // Starts from the base keys (timestamp, use-case id, use-case name), so a subclass
            // sends both sets in one map.
            var baseDict = base.ToDictionary();
            var thisDict = new Dictionary<string, object>
            {
                { "pb_inspection_id", InspectionId.ToString() },
                { "pb_module_id", ModuleId.ToString() },
                { "pb_document_id", DocumentId.ToString() },
                { "pb_document_type", DocumentType.ToString() },
                { "pb_location_id", LocationId.ToString() },
                { "pb_location_type", LocationType.ToString() },
            };

            // None of these six keys matches the base's three, so the merged map holds nine
            // entries.
            baseDict.AddRange(thisDict);
            return baseDict;
        }
    }
}
