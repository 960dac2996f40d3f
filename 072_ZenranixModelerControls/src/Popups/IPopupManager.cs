/*
 * Shows, toggles or hides popups. Each generic method requires TPopup to derive from Popup and
 * have a parameterless constructor, and pairs it with a view model. All of them except
 * ShowStandalone also take a toggle control, and Hide takes no arguments.
 */
namespace Zenranix.Modeler.Controls.Popups
{
    public interface IPopupManager
    {
        void Show<TPopup>(IPopupViewModel viewModel, object toggleControl)
            where TPopup : Popup, new();

        void Toggle<TPopup>(IPopupViewModel viewModel, object toggleControl)
            where TPopup : Popup, new();

        void Hide();

        void ShowStandalone<TPopup>(IPopupViewModel viewModel)
            where TPopup : Popup, new();
    }
}
