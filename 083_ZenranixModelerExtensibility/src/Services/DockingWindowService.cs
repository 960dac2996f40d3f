using System;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Opens the extensions' tabs and panes and the editors of the app's documents in the IDE's
    /// docking windows.
    /// </summary>
    [Service]
    public class DockingWindowService : IDockingWindowService
    {
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly Core.View.MainWindow.IDockControlViewModel dockControlViewModel;

        /// <summary>
        /// The dock's tab of each extension tab opened, so it is opened again rather than twice, and closed.
        /// </summary>
        private readonly ConditionalWeakTable<TabViewModelBase, ExtensionTabViewModel> tabs = new ConditionalWeakTable<TabViewModelBase, ExtensionTabViewModel>();

        public DockingWindowService(ITabbedEditorManager tabbedEditorManager, Core.View.MainWindow.IDockControlViewModel dockControlViewModel)
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.dockControlViewModel = dockControlViewModel;
        }

        public void OpenTab(TabViewModelBase tab) => tabbedEditorManager.OpenTab(tabs.GetValue(tab, newTab => new ExtensionTabViewModel(newTab)));

        public void CloseTab(TabViewModelBase tab)
        {
            if (!tabs.TryGetValue(tab, out var dockTab))
                throw new ArgumentException($"The tab '{tab.Title}' is not open.");

            tabbedEditorManager.CloseTab(dockTab);
            tabs.Remove(tab);
            tab.OnClosed?.Invoke();
        }

        /// <summary>
        /// Shows the tool window of the pane of that Id (the extension opens the pane as it shows).
        /// </summary>
        public void OpenPane(string paneId) => dockControlViewModel.GetToolWindow(paneId).IsVisible = true;

        public void ClosePane(string paneId) => dockControlViewModel.GetToolWindow(paneId).IsVisible = false;

        /// <summary>
        /// Opens the editor of a document of the app (a module's domain model among them) as the app explorer
        /// does, with the element focused in it; a unit that is no document (a module, a folder) has none.
        /// </summary>
        public bool TryOpenEditor(IAbstractUnit unit, IElement elementToFocus = null)
        {
            if (unit == null || Model.ExtensionModel.OriginalOf(unit) is not Common.IDocument document)
            {
                return false;
            }

            Utility.DIContainer.ServiceLocator.ObsoleteResolve<Common.IDocumentViewManager>()
                .EditDocument(document, elementToFocus == null ? default : new Common.FocusInfo(Model.ExtensionModel.OriginalOf(elementToFocus)));
            return true;
        }

        public bool TryGetActiveEditor(IModel model, out IAbstractUnit unit) => throw ExtensionServices.NoAppModel();
    }
}
