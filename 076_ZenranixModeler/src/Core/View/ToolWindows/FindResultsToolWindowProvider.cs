/*
 * Base provider for a find results tool window: it keeps the services handed in through its
 * constructor and passes them to a new FindResultsViewModel in Init, together with the subclass's
 * CanBeLocked. Init must run before View, ViewModel or any search call, since both the view model
 * and the control are created there. The search entry points forward to the view model and then
 * activate this window by its Id, so the results pane comes to the front.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public abstract class FindResultsToolWindowProvider : ToolWindowProvider, ISearchProvider
    {
        private readonly IDocumentManager documentManager;
        private readonly IDocumentTypeRegistry documentTypeRegistry;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IGridCsvExporter gridCsvExporter;
        private readonly IDialogs dialogs;
        /// <summary>
        /// Remains null until Init runs, so View returns null before that.
        /// </summary>
        private FindResultsControl view;
        
        /// <summary>
        /// Indicates whether the current instance of the results window can be opened/used
        /// </summary>
        public abstract bool Available { get; }
        /// <summary>
        /// Indicates whether the results locking functionality can be used in current instance of the window
        /// </summary>
        public abstract bool CanBeLocked { get; }

        public FindResultsToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry,
            IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager, IToolWindowManager toolWindowManager, IGridCsvExporter gridCsvExporter, IDialogs dialogs)
        {
            this.documentManager = documentManager;
            this.documentTypeRegistry = documentTypeRegistry;
            this.documentViewManager = documentViewManager;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectManager = projectManager;
            this.toolWindowManager = toolWindowManager;
            this.gridCsvExporter = gridCsvExporter;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Assigned in Init; derived providers read it, for example in Available.
        /// </summary>
        public FindResultsViewModel FindResultsViewModel { get; protected set; }

        /// <summary>
        /// Subclasses may override this default again.
        /// </summary>
        public override bool DefaultIsVisible => false;
        public override DockPosition DefaultDockPosition => DockPosition.Bottom;

        public override IDockableWindowContent View => view;
        public override IToolWindowContentViewModel ViewModel => FindResultsViewModel;

        public override void Init()
        {
            // toolWindowManager is kept back from the view model; the provider itself uses it to
            // activate the window.
            FindResultsViewModel = new FindResultsViewModel(CanBeLocked,
                documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager, gridCsvExporter, dialogs);
            view = new FindResultsControl(FindResultsViewModel);
        }

        /// <summary>
        /// Loads the new results first, then activates the window, so it is shown already filled.
        /// </summary>
        public void PerformSearch(IFindResultsProvider provider)
        {
            FindResultsViewModel.ShowNewResults(provider);
            toolWindowManager.ActivateToolWindow(Id);
        }

        /// <summary>
        /// Steps the view model to the next result and then brings this window forward.
        /// </summary>
        public void ShowNextResult()
        {
            FindResultsViewModel.NextResult();
            toolWindowManager.ActivateToolWindow(Id);
        }

        public void ShowPreviousResult()
        {
            // Same as ShowNextResult, stepping backwards.
            FindResultsViewModel.PreviousResult();
            toolWindowManager.ActivateToolWindow(Id);
        }
    }
}
