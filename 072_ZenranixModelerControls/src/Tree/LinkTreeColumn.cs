/*
 * Tree column whose cells show bound text as a link that runs a bound command, falling back to
 * plain text when the command cannot run.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree;

public class LinkTreeColumn(
    string textPropertyName,
    string commandPropertyName,
    string? toolTipPropertyName = null) : CustomTreeColumn, ITextColumn
{
    public bool Wrap { get; set; }

    protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
    {
        return TreeColumnUIBuilder.CreateLink(textPropertyName, commandPropertyName, Wrap, toolTipPropertyName);
    }
}
