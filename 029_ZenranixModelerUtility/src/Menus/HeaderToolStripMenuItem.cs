/*
 * A menu item whose Selected property always returns false, whatever the user does.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Menus
{
    public class HeaderToolStripMenuItem : ToolStripMenuItem
    {

        public override bool Selected => false;
    }
}
