/*
 * Tree node with a nullable check state; IsChecked reads null, like false, as unchecked.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Tree
{
    public class CheckableTreeNode : Node
    {
        public bool? CheckState { get; set; } = false;

        public CheckableTreeNode(object element, string text, Image icon) : base(element, text, icon)
        {
        }

        public bool IsChecked => CheckState ?? false;
    }
}
