/*
 * Tree column whose cells show a bound icon beside bound text, with an optional bound tooltip over
 * the whole cell.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree;

public class IconTextTreeColumn(
    string imagePropertyName,
    string textPropertyName,
    string? toolTipPropertyName = null) : CustomTreeColumn, ITextColumn
{
    protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
    {
        var icon = TreeColumnUIBuilder.CreateIcon(imagePropertyName, "TreeColumnStyleIconText");
        // Wrap is read each time a cell is built, so changing it affects only cells created
        // afterwards.
        var text = TreeColumnUIBuilder.CreateText(textPropertyName, Wrap);

        var layout = TreeColumnUIBuilder.CreateTreeColumnLayout(
            icon,
            text);

        return layout.AddToolTipBinding(toolTipPropertyName);
    }

    public bool Wrap { get; set; }
}
