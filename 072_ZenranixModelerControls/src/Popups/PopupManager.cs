using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Popups;

public interface IPopupManager
{
    /// <summary>
    /// Shows a popup positioned under toggleControl, replacing any popup that is already shown.
    /// </summary>
    void Show<TPopup>(IPopupViewModel viewModel, object toggleControl) where TPopup : Popup, new();

    void Toggle<TPopup>(IPopupViewModel viewModel, object toggleControl) where TPopup : Popup, new();

    void Hide();

    void ShowStandalone<TPopup>(IPopupViewModel viewModel) where TPopup : Popup, new();
}

/// <summary>
/// Keeps at most one tracked popup at a time; all window work runs through the GUI thread executor.
/// </summary>
[Service]
public class PopupManager : IPopupManager
{
    private readonly IControlBoundingBoxProvider controlBoundingBoxProvider;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private Popup popup;
    private object lastClickedToggleControl;

    public PopupManager(IControlBoundingBoxProvider controlBoundingBoxProvider, IGuiThreadExecutor guiThreadExecutor)
    {
        this.controlBoundingBoxProvider = controlBoundingBoxProvider;
        this.guiThreadExecutor = guiThreadExecutor;
    }

    /// <summary>
    /// Shows the specified popup.
    /// </summary>
    /// <param name="viewModel">The view model to bind to the popup.</param>
    /// <param name="toggleControl">THe control that "toggles" the popup. This is used to position the popup.</param>
    public void Show<TPopup>(IPopupViewModel viewModel, object toggleControl) where TPopup : Popup, new()
    {
        guiThreadExecutor.Execute(() =>
        {
            // The previous popup is closed first, so two toggled popups are never open together.
            Hide();

            // The bounding box must be set before DoShow, because the popup's location is computed
            // from it when its content is sized.
            var executionBoundingBox = controlBoundingBoxProvider.GetBoundingBox(toggleControl);
            viewModel.ToggleControlBoundingBox = executionBoundingBox;
            popup = DoShow<TPopup>(viewModel);

            ((PopupViewModel)viewModel).PopupManager = this;
            lastClickedToggleControl = toggleControl;
        });
    }


    /// <summary>
    /// Toggles popup between shown/hidden state
    /// </summary>
    /// <param name="viewModel">The view model to bind to the popup.</param>
    /// <param name="toggleControl">The control that "toggles" the popup. This is used to position the popup.</param>
    public void Toggle<TPopup>(IPopupViewModel viewModel, object toggleControl) where TPopup : Popup, new()
    {
        // Visibility is inferred from the last toggle control; a second click on the same control
        // hides, a click on a different control switches popups.
        bool isVisible = lastClickedToggleControl != null && lastClickedToggleControl == toggleControl;
        if (isVisible)
        {
            Hide();
        }
        else
        {
            Show<TPopup>(viewModel, toggleControl);
        }
    }

    /// <summary>
    /// Hides the shown popup, if any.
    /// </summary>
    public void Hide()
    {
        guiThreadExecutor.Execute(() =>
        {
            // Clearing the control makes the next Toggle on it show again.
            lastClickedToggleControl = null;
            popup?.Close();
            popup = null;
        });
    }

    /// <summary>
    /// The popup is not tracked, so Hide and Toggle never close it; it has to close itself.
    /// </summary>
    public void ShowStandalone<TPopup>(IPopupViewModel viewModel) where TPopup : Popup, new()
    {
        DoShow<TPopup>(viewModel);
    }

    private TPopup DoShow<TPopup>(IPopupViewModel viewModel) where TPopup : Popup, new()
    {
        return guiThreadExecutor.Execute(() =>
        {
            var popup = new TPopup { DataContext = viewModel };
            popup.Show();
            return popup;
        });
    }
}
