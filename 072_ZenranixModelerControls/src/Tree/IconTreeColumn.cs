/*
 * Fixed-width, non-resizable tree column whose cells show a single bound icon, with an optional
 * bound tooltip.
 */
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Tree
{
    public class IconTreeColumn : CustomTreeColumn
    {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            var icon = TreeColumnUIBuilder.CreateIcon(iconPropertyName);
            var layout = TreeColumnUIBuilder.CreateTreeColumnLayout(
                icon);
            return layout.AddToolTipBinding(toolTipPropertyName);
        }

        private readonly string iconPropertyName;
        private readonly string? toolTipPropertyName;

        public IconTreeColumn(string iconPropertyName, string? toolTipPropertyName = null)
        {
            this.iconPropertyName = iconPropertyName;
            this.toolTipPropertyName = toolTipPropertyName;

            var iconSize = Styling.DEFAULT_ICON_SIZE;
            // The width is the theme's default icon size plus 8; with an icon size of 16 the
            // column is 24 wide.
            Width = TreeColumnWidth.Absolute((uint)(iconSize + 8));
            Resizable = false;
        }
    }
}
