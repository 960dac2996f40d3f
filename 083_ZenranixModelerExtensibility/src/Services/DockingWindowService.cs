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
        public void OpenTab(TabViewModelBase tab) => throw ExtensionServices.NoViewHost();

        public void CloseTab(TabViewModelBase tab) => throw ExtensionServices.NoViewHost();

        public void OpenPane(string paneId) => throw ExtensionServices.NoViewHost();

        public void ClosePane(string paneId) => throw ExtensionServices.NoViewHost();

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
