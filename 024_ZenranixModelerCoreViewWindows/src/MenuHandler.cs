/*
 * Opens the native WPF context menu of an Eto menu at a chosen spot. With both a control and a
 * location, it opens below the control; with only a location, at those absolute coordinates;
 * otherwise, at the mouse pointer.
 */
using System.Windows.Controls.Primitives;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Menu;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Windows
{
    public class MenuHandler : ContextMenuHandler, Zenranix.Modeler.Controls.Menus.Menu.IMenuHandler
    {
        public void Show(Control relativeTo, PointF? location)
        {
            if (relativeTo != null)
            {
                Control.PlacementTarget = relativeTo.ControlObject as System.Windows.UIElement;
            }

            if (location.HasValue && relativeTo != null)
            {
                // The location's coordinates are not applied here; the menu is placed relative to
                // the target.
                Control.Placement = PlacementMode.Bottom;
            }
            else if (location.HasValue)
            {
                Control.Placement = PlacementMode.Absolute;
                Control.HorizontalOffset = location.Value.X;
                Control.VerticalOffset = location.Value.Y;
            }
            else
            {
                Control.Placement = PlacementMode.MousePoint;
                Control.HorizontalOffset = 0;
                Control.VerticalOffset = 0;
            }

            Control.IsOpen = true;
            WpfFrameworkElementHelper.ShouldCaptureMouse = false;
        }
    }
}
