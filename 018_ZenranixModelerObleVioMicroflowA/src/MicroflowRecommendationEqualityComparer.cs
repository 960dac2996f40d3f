/*
 * Treats two recommendation bundles as equal when their recommendations have the same Description,
 * so Distinct keeps one bundle per description.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class MicroflowRecommendationEqualityComparer : IEqualityComparer<RecommendationBundle>
    {
        public bool Equals(RecommendationBundle x, RecommendationBundle y)
        {
            // Two nulls count as equal, and one null never equals a non-null bundle.
            if (x == null && y == null) { return true; }
            if (x == null || y == null) { return false; }

            return x.Recommendation.Description == y.Recommendation.Description;
        }

        public int GetHashCode(RecommendationBundle obj)
        {
            // Hashes the same Description that Equals compares, so equal bundles get equal hash
            // codes.
            return obj.Recommendation.Description.GetHashCode();
        }
    }
}
