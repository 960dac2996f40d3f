/*
 * Treats two recommendation bundles as equal when their recommendations share a description, so
 * set and distinct operations collapse duplicates with the same text.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal class MicroflowRecommendationEqualityComparer : IEqualityComparer<RecommendationBundle>
	{
		public bool Equals(RecommendationBundle x, RecommendationBundle y)
		{
			// Two nulls are equal, and one null never equals a bundle.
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
			// Hashes the same description that Equals compares, so equal bundles get equal hashes.
			return obj.Recommendation.Description.GetHashCode();
		}
	}
}
