/*
 * Empty toolbar panel whose look comes entirely from the ToolBarSeparatorStyle style.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class Separator : Panel
{
    public Separator()
    {
        this.Style = "ToolBarSeparatorStyle";
    }
}
