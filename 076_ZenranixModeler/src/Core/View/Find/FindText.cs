/*
 * Holds the text-search options and runs the search. CollectControls binds a text box and two
 * check boxes to Text, MatchCase and MatchWholeWord. PerformSearch asks each query in
 * FindTextQueryRegistry, in weight order, to report candidate (object, text) pairs for a project.
 * Match tests each pair against a Criteria snapshot taken when the search starts, and adds every
 * hit to a result set with "Element" and "Text" columns.
 */
namespace Zenranix.Modeler.Core.View.Find
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.DIContainer;

    public class FindText
    {
        public FindText()
        {
            this.Text = "";
            this.MatchCase = false;
            this.MatchWholeWord = false;
        }

        public string Text { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }

        public void CollectControls(IGroup group)
        {
            group.AddTextBox("Find what", null, true)
                .Get(() => this.Text)
                .Set(v => this.Text = v);

            var options = group.AddGroupBox("Find options");
            options.AddCheckBox("Match case").Get(() => this.MatchCase).Set(v => this.MatchCase = v);
            options.AddCheckBox("Match whole word").Get(() => this.MatchWholeWord).Set(v => this.MatchWholeWord = v);
        }

        /// <summary>
        /// Performs a search for the related query.
        /// </summary>
        public FindResultSet PerformSearch(IProject project)
        {
            FindResultSet findResultSet = new FindResultSet("Element", "Text");
            var results = findResultSet.Results;
            var criteria = new Criteria(this.Text, this.MatchCase, this.MatchWholeWord);
            // All registered queries share this one callback, so every hit lands in the same
            // results collection, in the order the queries report it.
            var onMatch = new System.Action<IDocumentObject, string>((obj, text) =>
            {
                Match(results, obj.GetDocument(), obj, text, criteria);
            });

            foreach (var query in ServiceLocator.ObsoleteResolve<FindTextQueryRegistry>().Queries)
            {
                query.PerformQuery(project, onMatch);
            }

            return findResultSet;
        }

        private static void Match(System.Collections.Generic.ICollection<FindResult> results, IDocument document, IDocumentObject obj, string haystackOriginal, Criteria criteria)
        {
            var needle = criteria.Text;
            var haystack = haystackOriginal;

            // Without case matching, both sides are lower-cased with the invariant culture. For
            // example, needle "Cust" becomes "cust" and haystack "Customer" becomes "customer",
            // which contains it.
            if (!criteria.MatchCase)
            {
                haystack = haystack.ToLowerInvariant();
                needle = criteria.TextLower;
            }

            // In whole-word mode the entire candidate text must equal the needle, so "cust"
            // matches a candidate whose text is exactly "cust" but not "customer". The result
            // shows the original, unlowered text.
            if (criteria.MatchWholeWord ? haystack == needle : haystack.Contains(needle))
            {
                results.Add(new FindResult(document, obj, DocumentObjectUtil.GetSelectableElement(obj).Type(), haystackOriginal));
            }
        }

        /// <summary>
        /// Captures the options once per search and lower-cases the needle once rather than once
        /// per candidate. Text must not be null, since ToLowerInvariant is called on it.
        /// </summary>
        private class Criteria
        {
            public Criteria(string text, bool matchCase, bool matchWholeWord)
            {
                this.Text = text;
                this.TextLower = text.ToLowerInvariant();
                this.MatchCase = matchCase;
                this.MatchWholeWord = matchWholeWord;
            }

            public string Text { get; private set; }
            public string TextLower { get; private set; }
            public bool MatchCase { get; private set; }
            public bool MatchWholeWord { get; private set; }
        }
    }
}
