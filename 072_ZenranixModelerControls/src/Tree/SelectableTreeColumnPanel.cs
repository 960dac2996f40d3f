using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The panel around the content of a tree column cell that selects its row when clicked (the
    /// counterpart of <see cref="ClickableTreeColumnPanel"/>, whose content takes the clicks
    /// itself); the platform handler gives it a native element of its own type so the tree can
    /// tell it apart.
    /// </summary>
    [Handler(typeof(ISelectableTreeColumnPanelHandler))]
    public class SelectableTreeColumnPanel : Panel
    {
        public new interface ISelectableTreeColumnPanelHandler : Panel.IHandler
        {
        }
    }
}
