/*
 * Contract for a cache of Mars suggestion items: it is filled from a dictionary keyed by
 * suggestion point, queried one point at a time, and cleared with Invalidate.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IMicroflowSuggestionCache
    {
        List<MarsSuggestionItem> GetSuggestions(ISuggestionPoint suggestionPoint);
        void PopulateCache(Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> recommendations);
        void Invalidate();
    }
}
