/*
 * A registered search provider that has an ordering value and an availability flag, runs a search
 * and steps through its results.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [RegisterAll]
    public interface ISearchProvider
    {
        int Order { get; }

        bool Available { get; }

        void PerformSearch(IFindResultsProvider findResultsProvider);

        void ShowNextResult();

        void ShowPreviousResult();
    }
}
