/*
 * Contract that maps a sequence of Mars suggestion items to a filtered sequence.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface ISuggestionItemFilter
    {
        IEnumerable<MarsSuggestionItem> Filter(IEnumerable<MarsSuggestionItem> suggestionItems);
    }
}
