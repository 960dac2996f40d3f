/*
 * Base for analytics events about a single issue found by an inspection. It adds inspection,
 * module, document and cause-location identifiers to the fields the use-case base already
 * serialises.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    abstract class IssueAnalyticsEventBase : UseCaseAnalyticsEventBase
    {
        public Guid InspectionId { get; set; }

        public Guid ModuleId { get; set; }

        public Guid DocumentId { get; set; }

        public RecommendationAnalyticsDocumentType DocumentType { get; set; }

        public Guid LocationId { get; set; }

        public RecommendationAnalyticsCauseLocationType LocationType { get; set; }

        /// <summary>
        /// Starts from the base dictionary and appends six keys. Enum values are written by name
        /// and Guids in their default format.
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            var dictionary = base.ToDictionary();

            dictionary.AddRange(new Dictionary<string, string>
            {
                ["inspection_id"] = InspectionId.ToString(),
                ["module_id"] = ModuleId.ToString(),
                ["document_id"] = DocumentId.ToString(),
                ["document_type"] = DocumentType.ToString(),
                ["location_id"] = LocationId.ToString(),
                ["location_type"] = LocationType.ToString()
            });

            return dictionary;
        }
    }
}
