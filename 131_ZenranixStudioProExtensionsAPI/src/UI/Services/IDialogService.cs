using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Provides access to the Studio Pro dialog service. This service can be used to show modal dialogs on the
/// Studio Pro main window.
/// </summary>
public interface IDialogService
{
    /// <summary>
    /// Shows a dialog to develop extensions with modals.
    /// </summary>
    /// <param name="dialog">The ModalDialogViewModelBase instance.</param>
    void ShowDialog(ModalDialogViewModelBase dialog);

    /// <summary>
    /// Closes the given dialog.
    /// </summary>
    /// <param name="dialog">The dialog to close.</param>
    void CloseDialog(ModalDialogViewModelBase dialog);
}
