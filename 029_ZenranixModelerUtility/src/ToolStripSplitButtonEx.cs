using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// A wrapper around the standard ToolStripSplitButton component that scales the drop-down button width for the current DPI.
    /// </summary>
    public class ToolStripSplitButtonEx : ToolStripSplitButton
    {
        /// <summary>
        /// Width in pixels at 96 DPI; DpiAware scales it, so the arrow keeps its proportion on
        /// high-DPI screens.
        /// </summary>
        const int DEFAULT_DROPDOWNBUTTONWIDTH = 11;

        /// <summary>
        /// Passes a null image to the base constructor, giving a text-only button.
        /// </summary>
        public ToolStripSplitButtonEx(string text) : this(text, null)
        {
        }

        public ToolStripSplitButtonEx(string text, Image image)
			: base(text, image)
        {
            this.DropDownButtonWidth = DpiUtil.DpiAware(DEFAULT_DROPDOWNBUTTONWIDTH);
        }
    }
}
