using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DataImporter.Implementations.Services.UI
{
    /// <summary>
    /// UI counterpart of StudioProServices: MEF constructs it once and its constructor fills the
    /// static properties; until then, every one of them is null.
    /// </summary>
    [Export(typeof(StudioProUiServices))]
    public class StudioProUiServices
    {
        internal static IDockingWindowService DockingWindowService { get; private set; }
        internal static ISelectorDialogService SelectorDialogService { get; private set; }
        internal static IDialogService DialogService { get; private set; }
        internal static IMessageBoxService MessageBoxService { get; private set; }

        [ImportingConstructor]
        protected internal StudioProUiServices(
            IDockingWindowService dockingWindowService,
            ISelectorDialogService selectorDialogService,
            IDialogService dialogService,
            IMessageBoxService messageBoxService)
        {
            DockingWindowService = dockingWindowService;
            SelectorDialogService = selectorDialogService;
            DialogService = dialogService;
            MessageBoxService = messageBoxService;
        }
    }
}
