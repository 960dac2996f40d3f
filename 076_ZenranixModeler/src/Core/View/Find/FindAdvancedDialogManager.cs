/*
 * Keeps one lazily created advanced find dialog, so the last query and its settings survive
 * between openings; closing a project drops it so the next dialog binds to the newly open project.
 * When the dialog is accepted, its current query is wrapped in a results provider and handed to
 * the search provider.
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
        private readonly IDialogs dialogs;
        private FindAdvancedDialog _dialog;

        public FindAdvancedDialogManager(IFindQueryManager findQueryManager, IProjectManager projectManager, ISearchProviderFactory searchProviderFactory, IDialogs dialogs)
        {
            this.projectManager = projectManager;
            this.findQueryManager = findQueryManager;
            this.searchProviderFactory = searchProviderFactory;
            this.dialogs = dialogs;
            
            projectManager.ProjectClosed += ProjectManagerOnProjectClosed;
        }

        private void ProjectManagerOnProjectClosed(IProject closedProject, bool modelerIsClosing)
        {
            _dialog = null;
        }

        private FindAdvancedDialog GetDialog()
        {
            // The dialog captures the project when it is created, which is why it has to be
            // rebuilt after ProjectClosed.
            return _dialog ?? (_dialog = new FindAdvancedDialog(findQueryManager, projectManager.Project, dialogs));
        }

        public void ShowDialog(IFindQuery query = null)
        {
            var dialog = GetDialog();
            if (query != null)
            {
                // A supplied query replaces the dialog's current pair before showing, so callers
                // can preselect a search.
                dialog.CurrentQuery = query;
            }

            if (dialog.ObsoleteShowEtoDialog())
            {
                PerformSearch(dialog.CurrentQuery);
            }
        }

        public void PerformSearch([NotNull] IFindQuery query)
        {
            searchProviderFactory.SearchProvider.PerformSearch(new FindQueryResultsProvider(query));
        }
    }
}
