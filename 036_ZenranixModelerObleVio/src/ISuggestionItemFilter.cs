/*
 * Contract that maps a sequence of suggestion items to a filtered sequence.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public interface ISuggestionItemFilter
    {
        IEnumerable<MarsSuggestionItem> Filter(IEnumerable<MarsSuggestionItem> suggestionItems);
    }
}
