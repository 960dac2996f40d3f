using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.TextEditors;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// The completion offered at a cursor: the entries that fuzzy-match the text typed so far (best
    /// first; all of them, in order, when nothing is typed) and the range they replace.
    /// </summary>
    public class AutoCompleteInfo
    {
        private readonly string completionText;

        public AutoCompleteInfo(IEnumerable<AutoCompleteViewModel> viewModels, string completionText, TextRange replaceRange)
        {
            this.completionText = completionText;
            ReplaceRange = replaceRange;
            var matchFuzzy = new MatchFuzzy { MaxResultsToConsider = 100 };
            var matches = viewModels.Select(item => (item, matchFuzzy.GetBestMatch(this.completionText, item.Caption)));
            FilteredViewModels = this.completionText.Length == 0
                ? matches.ToList()
                : matches.Where(i => i.Item2 != null).OrderBy(x => x.Item2, Match.Comparer).ToList();
        }

        public TextRange ReplaceRange { get; }

        public List<(AutoCompleteViewModel, Match)> FilteredViewModels { get; }

        public static AutoCompleteInfo Empty => new AutoCompleteInfo(Enumerable.Empty<AutoCompleteViewModel>(), string.Empty, TextRange.Empty);
    }
}
