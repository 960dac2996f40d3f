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

        public bool TryOpenEditor(IAbstractUnit unit, IElement elementToFocus = null) => throw ExtensionServices.NoAppModel();

        public bool TryGetActiveEditor(IModel model, out IAbstractUnit unit) => throw ExtensionServices.NoAppModel();
    }
}
