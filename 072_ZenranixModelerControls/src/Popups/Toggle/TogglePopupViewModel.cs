/*
 * View model for toggle popups. It keeps the opening control and picks the working area of the
 * screen under the mouse, or Rectangle.Empty when no screen contains the cursor.
 */
using System.Linq;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Popups.Toggle
{
    public abstract class TogglePopupViewModel : PopupViewModel
    {
        public Control ToggleControl { get; set; }

        protected override Rectangle GetTargetWorkingArea()
        {
            var screenWithCursor = Screen.Screens.FirstOrDefault(s => s.Bounds.Contains(Mouse.Position));
            return screenWithCursor != null ? new Rectangle(screenWithCursor.WorkingArea) : Rectangle.Empty;
        }
    }
}
