/*
 * Contract that supplies the suggestion points as a read-only list.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio
{
    public interface IObleVioSuggestionPointFinder
    {
        IReadOnlyList<ISuggestionPoint> GetSuggestionPoints();
    }
}
