/*
 * Moves one end of an existing association along the border of its entity. The constructor picks
 * the entity of the dragged end and the fixed screen point of the other end. It also builds a
 * delegate that writes the new connection to the parent or child side as one undo step. Painting
 * draws a dotted line from the fixed end to the mouse, and a release on the same entity's border
 * stores the new connection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.EditStates;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class DragConnectionPointState : EditState {
		static readonly Pen dottedPen = new Pen(Color.Black) {
			DashStyle = DashStyle.Dot
		};

		readonly EntityView entityView;
		readonly Point otherPoint;
		readonly Action<Point> setConnection;

		internal DragConnectionPointState(DomainModelEditor editor, AssociationView associationView, bool isParent, Point mouse) : base(editor, mouse) {

			this.entityView = isParent ? associationView.ParentView : associationView.ChildView;
			// The fixed point comes from the opposite end: dragging the parent end keeps the child
			// end in place, and the reverse.
			this.otherPoint = isParent
				? associationView.ChildView.PercentagesToPoint(associationView.Element.ChildConnection)
				: associationView.ParentView.PercentagesToPoint(associationView.Element.ParentConnection);

			this.setConnection = delegate(Point point) {
				UndoManager.Do(associationView.Element, "move association", () => {
					if (isParent) {
						associationView.Element.ParentConnection = point;
					} else {
						associationView.Element.ChildConnection = point;
					}
				});
			};
		}

		internal override void Paint(Graphics graphics) {
			base.Paint(graphics);
			graphics.DrawLine(dottedPen, otherPoint, Mouse);
			if (entityView.Equals(DomainModelView.FindEntityBorder(Mouse))) {
				entityView.DrawConnectionPoint(graphics, Mouse);
			}
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);
			if (entityView.Equals(DomainModelView.FindEntityBorder(Mouse))) {
				// still hovering the entity border; store the connection point there
				setConnection(entityView.CalculateConnection(Mouse));
			}
			Editor.SelectPointer();
		}
	}
}
