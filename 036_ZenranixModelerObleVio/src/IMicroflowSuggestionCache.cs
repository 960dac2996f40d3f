/*
 * Contract for a suggestion cache that is filled from a map of suggestion points to items, read
 * one point at a time, and cleared by Invalidate.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public interface IMicroflowSuggestionCache
    {
        List<MarsSuggestionItem> GetSuggestions(ISuggestionPoint suggestionPoint);

        void Invalidate();

        void PopulateCache(Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> recommendations);
    }
}
