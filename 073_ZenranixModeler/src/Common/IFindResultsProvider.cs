/*
 * Supplies a set of find results together with short and full search captions.
 */
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.TreeTable;
using Zenranix.Modeler.Internationalization;
#nullable enable

namespace Zenranix.Modeler.Common
{
    public interface IFindResultsProvider
    {
        LocalizableString ShortSearchText { get; }

        LocalizableString SearchText { get; }

        FindResultSet GetFindResults();
    }

    /// <summary>
    /// Builds a further provider from one chosen result, so a search can continue from a result it
    /// found.
    /// </summary>
    public interface IFindResultsRecursivelyProvider : IFindResultsProvider
    {
        IFindResultsProvider GetRecursiveProvider(FindResult result);
    }
}
