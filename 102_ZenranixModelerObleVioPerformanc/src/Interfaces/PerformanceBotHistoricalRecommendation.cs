/*
 * Records a recommendation found in an earlier inspection and decides whether it matches another
 * stored record or a live recommendation. BuildFrom copies a live recommendation's code and cause
 * location, along with an inspection id. The two private Equals overloads compare the code and the
 * five cause fields. GetHashCode hashes those same six values so that hash-based sets can find
 * matches. InspectionId takes no part in equality or hashing, so the same finding from different
 * inspections counts as one entry.
 */
using System;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces
{
    public class PerformanceBotHistoricalRecommendation
    {
        [JsonProperty("code")]
        public string Code { get; set; } = null!;

        [JsonProperty("inspectionId")]
        public Guid InspectionId { get; set; }

        [JsonProperty("causeModuleId")]
        public Guid CauseModuleId { get; set; }

        [JsonProperty("causeDocumentId")]
        public Guid CauseDocumentId { get; set; }

        [JsonProperty("causeDocumentType")]
        public RecommendationAnalyticsDocumentType CauseDocumentType { get; set; }

        [JsonProperty("causeLocationId")]
        public Guid CauseLocationId { get; set; }
        
        [JsonProperty("causeLocationType")]
        public RecommendationAnalyticsCauseLocationType CauseLocationType { get; set; }

        /// <summary>
        /// Compares two stored records field by field. InspectionId is not compared, which keeps
        /// this in line with GetHashCode.
        /// </summary>
        private bool Equals(PerformanceBotHistoricalRecommendation other)
        {
            return Code == other.Code && CauseModuleId == other.CauseModuleId && CauseDocumentId == other.CauseDocumentId && CauseDocumentType == other.CauseDocumentType && CauseLocationId == other.CauseLocationId && CauseLocationType == other.CauseLocationType;
        }        
        
        /// <summary>
        /// Reads the live recommendation's AnalyticsCauseLocation fields in place of the flat cause
        /// properties. A stored record and a current recommendation with the same code and location
        /// therefore compare equal.
        /// </summary>
        private bool Equals(BestPracticeBotRecommendation other)
        {
            return Code == other.Code && CauseModuleId == other.AnalyticsCauseLocation.ModuleId && CauseDocumentId == other.AnalyticsCauseLocation.DocumentId && CauseDocumentType == other.AnalyticsCauseLocation.DocumentType && CauseLocationId == other.AnalyticsCauseLocation.CauseLocationId && CauseLocationType == other.AnalyticsCauseLocation.CauseLocationType;
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A matching stored record returns true here. Otherwise the object may still be a live
            // recommendation, which is checked next; any other type gives false.
            if (obj is PerformanceBotHistoricalRecommendation recommendation && Equals(recommendation))
            {
                return true;
            }
            
            return obj is BestPracticeBotRecommendation botRecommendation && Equals(botRecommendation);
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by 397 and XORs in the next field's hash, so
            // the order of fields changes the result. The hashed fields are exactly the ones
            // Equals compares, so equal stored records always produce equal hashes.
            var hashCode = Code.GetHashCode();
            hashCode = (hashCode * 397) ^ CauseModuleId.GetHashCode();
            hashCode = (hashCode * 397) ^ CauseDocumentId.GetHashCode();
            hashCode = (hashCode * 397) ^ CauseDocumentType.GetHashCode();
            hashCode = (hashCode * 397) ^ CauseLocationId.GetHashCode();
            hashCode = (hashCode * 397) ^ CauseLocationType.GetHashCode();
            return hashCode;
        }
        
        /// <summary>
        /// Captures a live recommendation as history for the given inspection. The copied fields
        /// are the ones Equals later compares against live recommendations.
        /// </summary>
        public static PerformanceBotHistoricalRecommendation BuildFrom(BestPracticeBotRecommendation recommendation, Guid inspectionId)
        {
            return new PerformanceBotHistoricalRecommendation
            {
                Code = recommendation.Code,
                CauseDocumentId = recommendation.AnalyticsCauseLocation.DocumentId,
                CauseDocumentType = recommendation.AnalyticsCauseLocation.DocumentType,
                InspectionId = inspectionId,
                CauseLocationId = recommendation.AnalyticsCauseLocation.CauseLocationId,
                CauseLocationType = recommendation.AnalyticsCauseLocation.CauseLocationType,
                CauseModuleId = recommendation.AnalyticsCauseLocation.ModuleId
            };
        }
    }
}
