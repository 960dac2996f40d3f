using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Moves one end of an association along the border of its entity; releasing on that border
    /// stores the new connection point as one undoable step.
    /// </summary>
    internal class DragConnectionPointState : EditState
    {
        private readonly EntityView entityView;
        private readonly PointF otherPoint;
        private readonly Action<PointF> setConnection;

        internal DragConnectionPointState(DomainModelEditor editor, AssociationView associationView, bool isParent, PointF mouse, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouse, keysPressedProvider)
        {
            entityView = isParent ? associationView.ParentView : associationView.ChildView;
            // The fixed end is the opposite entity's connection point, turned from percentages
            // into a canvas point.
            otherPoint = isParent
                ? associationView.ChildView.PercentagesToPoint(associationView.Element.ChildConnection)
                : associationView.ParentView.PercentagesToPoint(associationView.Element.ParentConnection);

            setConnection = point =>
            {
                UndoManager.Do(associationView.Element, "move association", () =>
                {
                    if (isParent)
                        associationView.Element.ParentConnection = (Location)point;
                    else
                        associationView.Element.ChildConnection = (Location)point;
                });
            };
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            base.Paint(graphics, visibleRect);
            graphics.DrawLine(StyleSheet.DragConnectionPointLinePen, otherPoint, Mouse);
            if (entityView.Equals(DomainModelView.FindEntityBorder(Mouse)))
            {
                entityView.DrawConnectionPoint(graphics, Mouse);
            }
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            // The point changes only if the mouse is released on the border of the same entity;
            // anywhere else the route stays as it was.
            if (entityView.Equals(DomainModelView.FindEntityBorder(Mouse)))
            {
                setConnection(entityView.CalculateConnection(Mouse));
            }
            Editor.SelectPointer();
        }
    }
}
