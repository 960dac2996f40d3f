/*
 * Base popup tied to a toggle control. It hides when focus is lost, if the view model allows that,
 * unless the mouse is currently over the control that opened it.
 */
using System;

namespace Zenranix.Modeler.Controls.Popups.Toggle
{
    public abstract class TogglePopup : Popup
    {
        private TogglePopupViewModel ToggleViewModel => (TogglePopupViewModel)ViewModel;

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (ViewModel.HideOnFocusLost)
            {
                Hide();
            }
        }

        protected override void Hide()
        {
            var popupOpener = ToggleViewModel.ToggleControl;
            var mousePosition = Eto.Forms.Mouse.Position;
            // The mouse position is converted into the opener's coordinates, then shifted by its
            // Location so it can be compared with Bounds, which is in parent coordinates.
            var mousePositionInControl = (Eto.Drawing.Point)popupOpener.PointFromScreen(mousePosition);
            if (!popupOpener.Bounds.Contains(mousePositionInControl + popupOpener.Location))
            {
                ViewModel.Hide();
            }
        }
    }
}
