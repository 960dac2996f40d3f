/*
 * Treats two recommendation bundles as equal when their recommendations have the same Description
 * string. Two nulls count as equal, and a null never equals a non-null bundle.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.View
{
    internal class MicroflowRecommendationEqualityComparer : IEqualityComparer<RecommendationBundle>
    {
        public bool Equals(RecommendationBundle x, RecommendationBundle y)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Recommendation.Description == y.Recommendation.Description;
        }

        public int GetHashCode(RecommendationBundle obj)
        {
            // Hashes the same Description that Equals compares, so bundles judged equal always
            // share a hash.
            return obj.Recommendation.Description.GetHashCode();
        }
    }
}
