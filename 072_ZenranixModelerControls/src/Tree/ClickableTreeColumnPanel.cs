using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The panel around the content of a tree column cell that the user clicks itself (a link, a check box):
    /// a plain panel, so the content receives the clicks.
    /// </summary>
    public class ClickableTreeColumnPanel : Panel
    {
    }
}
