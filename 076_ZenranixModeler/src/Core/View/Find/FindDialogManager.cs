/*
 * Holds one find dialog for the whole service lifetime, so entered text and options persist
 * between showings. The dialog calls back into PerformSearch, which builds a new FindText from the
 * values and hands the search provider a results provider bound to the project open at that
 * moment; the text search itself runs inside GetFindResults.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    [Service]
    public class FindDialogManager : IFindDialogManager
    {
        private readonly FindDialog instance;
        private readonly IProjectManager projectManager;
        private readonly ISearchProviderFactory searchProviderFactory;

        public FindDialogManager(IProjectManager projectManager, ISearchProviderFactory searchProviderFactory, IDialogs dialogs)
        {
            // Passing this lets the dialog call PerformSearch on the manager that owns it.
            this.instance = new FindDialog(this, dialogs);
            this.searchProviderFactory = searchProviderFactory;
            this.projectManager = projectManager;
        }

        public void Show()
        {
            this.instance.ObsoleteShowEtoDialog();
        }

        public void PerformSearch(string text, bool matchCase, bool matchWholeWord, System.Collections.Generic.HashSet<string> enabledQueries)
        {
            // A fresh FindText per search keeps the dialog's own instance separate from the one
            // the results provider holds.
            FindText findText = new FindText
                                      {
                                          Text = text,
                                          MatchCase = matchCase,
                                          MatchWholeWord = matchWholeWord,
                                          EnabledQueries = enabledQueries
                                      };
            // The project is read now, so results come from the project open when the search was
            // started.
            searchProviderFactory.SearchProvider.PerformSearch(new FindTextResultsProvider(findText, projectManager.Project));
        }

        private class FindTextResultsProvider : IFindResultsProvider
        {
            private readonly FindText findText;
            private readonly IProject project;

            public FindTextResultsProvider(FindText findText, IProject project)
            {
                this.findText = findText;
                this.project = project;
            }

            public string ShortSearchText
            {
                // The short form is the raw search text, marked as not for translation.
                get { return Localizations.NotI18n(findText.Text); }
            }

            public string SearchText
            {
                // The full description wraps the same text in a translatable sentence.
                get { return Localizations.I18n("occurrences of the text '{0}'", findText.Text); }
            }

            public FindResultSet GetFindResults()
            {
                return findText.PerformSearch(project);
            }
        }
    }
}
