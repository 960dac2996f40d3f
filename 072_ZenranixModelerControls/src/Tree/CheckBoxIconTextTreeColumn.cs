using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree;

public class CheckBoxIconTextTreeColumn(
    string checkedPropertyName,
    string imagePropertyName,
    string textPropertyName,
    string? readOnlyPropertyName = null,
    string? toolTipPropertyName = null) : CustomTreeColumn, ITextColumn
{
    /// <summary>
    /// Builds a checkbox, an icon and the text, in that order. The text is the last control, so it
    /// takes the remaining width of the layout.
    /// </summary>
    protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
    {
        var checkBox = TreeColumnUIBuilder.CreateCheckBox(this, checkedPropertyName, readOnlyPropertyName);
        var icon = TreeColumnUIBuilder.CreateIcon(imagePropertyName, "TreeColumnStyleIconText");
        var text = TreeColumnUIBuilder.CreateText(textPropertyName, Wrap);

        var layout = TreeColumnUIBuilder.CreateTreeColumnLayout(
            checkBox,
            icon,
            text);

        return layout.AddToolTipBinding(toolTipPropertyName);
    }

    public bool Wrap { get; set; }
}
