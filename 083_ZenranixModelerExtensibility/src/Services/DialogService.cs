using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Shows and closes the extensions' own modal dialogs.
    /// </summary>
    [Service]
    public class DialogService : IDialogService
    {
        public void ShowDialog(ModalDialogViewModelBase dialog) => throw ExtensionServices.NoViewHost();

        public void CloseDialog(ModalDialogViewModelBase dialog) => throw ExtensionServices.NoViewHost();
    }
}
