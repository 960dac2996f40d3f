/*
 * Keeps one Find Advanced dialog per open project, so the chosen query survives between openings,
 * and runs the search when the dialog is confirmed. Closing a project drops the cached dialog. The
 * next GetDialog call then builds a fresh dialog bound to whichever project is current at that
 * time.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    [Service]
    public class FindAdvancedDialogManager : IFindAdvancedDialogManager
    {
        private readonly IProjectManager projectManager;
        private readonly IFindQueryManager findQueryManager;
        private readonly ISearchProviderFactory searchProviderFactory;
        private FindAdvancedDialog _dialog;

        public FindAdvancedDialogManager(IFindQueryManager findQueryManager, IProjectManager projectManager, ISearchProviderFactory searchProviderFactory)
        {
            this.projectManager = projectManager;
            this.findQueryManager = findQueryManager;
            this.searchProviderFactory = searchProviderFactory;
            projectManager.ProjectClosed += ProjectManagerOnProjectClosed;
        }

        private void ProjectManagerOnProjectClosed(IProject closedProject, bool modelerIsClosing)
        {
            _dialog = null;
        }

        private FindAdvancedDialog GetDialog()
        {
            return _dialog ?? (_dialog = new FindAdvancedDialog(findQueryManager, projectManager.Project));
        }

        /// <summary>
        /// A passed query replaces the dialog's current one before the dialog is shown; without
        /// one, the last query is shown again.
        /// </summary>
        public void ShowDialog(IFindQuery query = null)
        {
            FindAdvancedDialog dialog = GetDialog();
            if (query != null)
            {
                dialog.CurrentQuery = query;
            }
            if (DialogUtils.ShowDialog(dialog))
            {
                PerformSearch(dialog.CurrentQuery);
            }
        }

        public void PerformSearch([NotNull] IFindQuery query)
        {
            // The query is wrapped in a FindQueryResultsProvider and handed to the current search
            // provider.
            searchProviderFactory.SearchProvider.PerformSearch(new FindQueryResultsProvider(query));
        }
    }
}
