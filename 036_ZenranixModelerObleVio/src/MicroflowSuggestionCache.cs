/*
 * Keeps suggestion items for each suggestion point until Invalidate clears them all. Entries are
 * looked up by the point objects' own equality.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public class MicroflowSuggestionCache : IMicroflowSuggestionCache
    {
        private readonly Dictionary<ISuggestionPoint, List<MarsSuggestionItem>> microflowRecommendationCache =
            new Dictionary<ISuggestionPoint, List<MarsSuggestionItem>>();

        public List<MarsSuggestionItem> GetSuggestions(ISuggestionPoint suggestionPoint)
        {
            // Returns null for a point that was never cached. On a hit it returns the stored list
            // itself, so every caller gets the same list instance.
            return microflowRecommendationCache.ContainsKey(suggestionPoint)
                ? microflowRecommendationCache[suggestionPoint]
                : null;
        }

        public void Invalidate()
        {
            microflowRecommendationCache.Clear();
        }

        public void PopulateCache(Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> recommendations)
        {
            foreach (var recommendation in recommendations)
            {
                // Existing entries are kept: populating a point that is already cached leaves its
                // first items in place until Invalidate. Each new value is copied into a list once
                // here.
                if (!microflowRecommendationCache.ContainsKey(recommendation.Key))
                {
                    microflowRecommendationCache.Add(recommendation.Key, recommendation.Value.ToList());
                }
            }
        }
    }
}
