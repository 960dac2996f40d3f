using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using System;
using System.Linq;

namespace Zenranix.Modeler.Controls.Popups;

public abstract class PopupViewModel : ViewModel, IPopupViewModel
{
    /// <summary>
    /// The default shifts the popup 4px up so its pointer overlaps the toggle control.
    /// </summary>
    protected virtual Point Offset { get; } = new(0, -4);

    public abstract int Width { get; }

    public event Action Closed;
    public event Action Shown;

    public virtual bool HideOnEsc => true;
    public virtual bool HideOnFocusLost => true;

    /// <summary>
    /// Get the bounding box of the control that was clicked on to execute the action.
    /// </summary>
    public Rectangle ToggleControlBoundingBox { get; set; }

    public bool Visible
    {
        get => visible;
        set => SetField(ref visible, value);
    }

    internal IPopupManager PopupManager { get; set; }

    protected virtual PopupAlignment Alignment => PopupAlignment.Right;

    protected virtual bool RestrictLocationToScreen => true;

    private bool visible;

    public void Show()
    {
        Visible = true;

        Shown?.Invoke();
    }

    public void Hide()
    {
        Visible = false;
        // The manager is notified so its tracked popup and toggle control are cleared as well;
        // Closed fires last.
        PopupManager?.Hide();

        Closed?.Invoke();
    }

    public Point GetLocation(Rectangle popupContentBoundingBox)
    {
        var desiredLocation = GetDesiredLocation(popupContentBoundingBox);

        if (!RestrictLocationToScreen) // Popup is horizontally scrollable, so no restrictions
        {
            return desiredLocation;
        }

        var screenArea = GetTargetWorkingArea(); // Top, bottom, left and right UI docks
        if (screenArea.IsEmpty) // This should never happen
        {
            return desiredLocation;
        }

        // The content offset is counted on both sides; for example, content at (1,1) sized 200x100
        // gives a 202x102 popup.
        var popupSize = popupContentBoundingBox.Size + new Size(popupContentBoundingBox.Left, popupContentBoundingBox.Top) * 2;
        // Shrinking the working area by the popup size gives the range of valid top-left corners,
        // so the whole popup stays on screen.
        var screenAreaForPopup = new Rectangle(screenArea.Location, screenArea.Size - popupSize);

        Point location = Point.Restrict(desiredLocation, screenAreaForPopup);

        // Popup has moved to the top, in order to make it fully visible on screen, but the button that was clicked is hidden
        if (location.Y != desiredLocation.Y)
        {
            // Appear just up above the button
            location.Y = ToggleControlBoundingBox.Top - popupSize.Height;
        }

        return location;
    }

    /// <summary>
    /// The working area of the screen the popup is kept on: by default the one holding the toggle
    /// control's bottom-left corner (not the mouse position); Rectangle.Empty when no screen does.
    /// </summary>
    protected virtual Rectangle GetTargetWorkingArea()
    {
        var screenContainingToggleControl = Screen.Screens.FirstOrDefault(s => s.Bounds.Contains(ToggleControlBoundingBox.BottomLeft));
        return screenContainingToggleControl != null ? new Rectangle(screenContainingToggleControl.WorkingArea) : Rectangle.Empty;
    }

    protected virtual Point GetDesiredLocation(Rectangle popupContentBoundingBox)
    {
        Point topLeft = ToggleControlBoundingBox.BottomLeft;

        var mouseScreen = Screen.Screens.FirstOrDefault(s => s.Bounds.Contains(Mouse.Position));
        var primaryScreen = Screen.Screens.FirstOrDefault(s => s.IsPrimary);

        // If control is in monitors with different scaling, the popup's pointer will be misaligned
        // Showing popup based on mouse coordinates instead
        if (mouseScreen != null && primaryScreen != null && !mouseScreen.IsPrimary && Math.Abs(primaryScreen.LogicalPixelSize - mouseScreen.LogicalPixelSize) > 0)
        {
            topLeft = (Point)Mouse.Position;
        }

        var popupOffsetToKeepPopupPointerAtTheToggleControl = Offset.X - popupContentBoundingBox.Left;

        if (Alignment == PopupAlignment.Right)
        {
            // Right alignment puts the popup's right edge at the control's right edge; for
            // example, Width 300 and a 40px control shift the popup 260px left.
            popupOffsetToKeepPopupPointerAtTheToggleControl -= Width - ToggleControlBoundingBox.Width;
        }

        var offsetToStartAtPopupPointer = Offset.Y;

        return new Point(topLeft.X + popupOffsetToKeepPopupPointerAtTheToggleControl, topLeft.Y + offsetToStartAtPopupPointer);
    }
}
