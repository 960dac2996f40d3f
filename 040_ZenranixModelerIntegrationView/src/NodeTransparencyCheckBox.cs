/*
 * Check box tree column that fades its box on nodes whose check state can't be edited.
 */
using System.Drawing;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
    public class NodeTransparencyCheckBox : NodeCheckBox
    {
        public NodeTransparencyCheckBox() : this(string.Empty)
        {
        }

        private NodeTransparencyCheckBox(string propertyName) : base(propertyName)
        {
        }

        public override void Draw(TreeNodeAdv node, DrawContext context)
        {
            base.Draw(node, context);
            if (IsEditEnabled(node))
            {
                return;
            }

            // The overlay is a square with the row's height at the left edge of the bounds. It is
            // painted white at alpha 159 of 255, about 62% opaque, so the box shows through faded.
            Rectangle bounds = GetBounds(node, context);
            bounds.Width = bounds.Height;
            SolidBrush brush = new SolidBrush(Color.FromArgb(159, 255, 255, 255));
            context.Graphics.FillRectangle(brush, bounds);
        }
    }
}
