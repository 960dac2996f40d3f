/*
 * Holds service suggestions per suggestion point until Invalidate clears them all. Lookups rely on
 * the points' own equality, so a loop point matches any other point for the same loop.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class MicroflowSuggestionCache : IMicroflowSuggestionCache
    {
        private readonly Dictionary<ISuggestionPoint, List<MarsSuggestionItem>> microflowRecommendationCache = new Dictionary<ISuggestionPoint, List<MarsSuggestionItem>>();

        public List<MarsSuggestionItem> GetSuggestions(ISuggestionPoint suggestionPoint)
        {
            // Returns null, not an empty list, for a point that was never cached.
            return microflowRecommendationCache.ContainsKey(suggestionPoint) ? microflowRecommendationCache[suggestionPoint] : null;
        }

        public void Invalidate()
        {
            microflowRecommendationCache.Clear();
        }

        public void PopulateCache(Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> recommendations)
        {
            foreach (var recommendation in recommendations)
            {
                // Existing entries are kept, so a cached point is not overwritten until Invalidate
                // runs.
                if (!microflowRecommendationCache.ContainsKey(recommendation.Key))
                {
                    microflowRecommendationCache.Add(recommendation.Key, recommendation.Value.ToList());
                }
            }
        }
    }
}
