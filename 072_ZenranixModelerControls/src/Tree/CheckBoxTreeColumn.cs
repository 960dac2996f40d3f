using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree;

public class CheckBoxTreeColumn(
    string checkedPropertyName,
    string? readOnlyPropertyName = null,
    string? toolTipPropertyName = null) : CustomTreeColumn
{
    /// <summary>
    /// A checkbox bound to the checked property; it is enabled only while the column is editable
    /// and the item is not read-only.
    /// </summary>
    protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
    {
        var checkBox = TreeColumnUIBuilder.CreateCheckBox(this, checkedPropertyName, readOnlyPropertyName);

        var layout = TreeColumnUIBuilder.CreateTreeColumnLayout(checkBox);

        return layout.AddToolTipBinding(toolTipPropertyName);
    }
}
