/*
 * Holds the candidates for one auto-completion request. Each view model is scored by
 * fuzzy-matching the typed completion text against its caption. The replace range tells the caller
 * which span of text a chosen entry overwrites.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Controls.TextEditors;

public class AutoCompleteInfo
{
    private readonly string completionText;

    public AutoCompleteInfo(IEnumerable<AutoCompleteViewModel> viewModels, string completionText, TextRange replaceRange)
    {
        this.completionText = completionText;
        this.ReplaceRange = replaceRange;
        this.Init(viewModels);
    }

    private void Init(IEnumerable<AutoCompleteViewModel> viewModels)
    {
        var matchFuzzy = new MatchFuzzy { MaxResultsToConsider = 100 };
        var matches = viewModels.Select(item => (item, matchFuzzy.GetBestMatch(this.completionText, item.Caption)));

        // With empty completion text, every item stays in its original order, paired with whatever
        // GetBestMatch returned, which may be null. Otherwise items without a match are dropped
        // and the rest are sorted by Match.Comparer.
        this.FilteredViewModels = this.completionText.Length == 0
            ? matches.ToList()
            : matches
                .Where(i => i.Item2 != null)
                .OrderBy(x => x.Item2, Match.Comparer)
                .ToList();
    }

    public TextRange ReplaceRange { get; }
    public List<(AutoCompleteViewModel, Match)> FilteredViewModels { get; private set; }

    /// <summary>
    /// A new empty instance is built on each access, so callers never share one list.
    /// </summary>
    public static AutoCompleteInfo Empty
    {
        get { return new AutoCompleteInfo(Enumerable.Empty<AutoCompleteViewModel>(), string.Empty, TextRange.Empty); }
    }
}
