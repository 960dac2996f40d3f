/*
 * Describes a grid row item's read-only flag, tool tip text and theme colors for the background
 * and the text.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IGridItem
    {
        bool IsReadOnly { get; }

        /// <summary>
        /// UsedImplicitly tells analyzers the property is accessed without a visible direct
        /// reference.
        /// </summary>
        [UsedImplicitly]
        string ToolTipText { get; }

        ColorSchemeColor BackgroundColor { get; }
        ColorSchemeColor TextColor { get; }
    }
}
