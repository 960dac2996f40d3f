/*
 * Lets the user draw a new association by dragging from one entity's border to another's. The
 * constructor fixes the start once: a connection value from the source entity and the screen point
 * it maps to. Each paint draws a dotted line from that point to the mouse and marks a connection
 * point when the mouse is on an entity border. On release over a border, an association with a
 * unique name is added through the undo manager and selected, and in every case the editor returns
 * to the pointer tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.EditStates;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class CreateAssociationState : EditState {
		static readonly Pen dottedPen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot };

		readonly EntityView sourceView;
		readonly Point sourcePoint;
		readonly Point sourcePercentages;

		internal CreateAssociationState(DomainModelEditor editor, EntityView sourceView, Point mouse)
			: base(editor, mouse) {
			this.sourceView = sourceView;
			// sourcePercentages is the value stored on the association, and sourcePoint is its
			// screen position, used only for drawing the line.
			this.sourcePercentages = sourceView.CalculateConnection(mouse);
			this.sourcePoint = sourceView.PercentagesToPoint(sourcePercentages);
		}

		internal override void Paint(Graphics graphics) {
			base.Paint(graphics);
			graphics.DrawLine(dottedPen, sourcePoint, Mouse);
			EntityView destinationView = DomainModelView.FindEntityBorder(Mouse);
			if (destinationView != null) {
				destinationView.DrawConnectionPoint(graphics, Mouse);
			}
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);
			EntityView destinationView = DomainModelView.FindEntityBorder(e.Location);
			if (destinationView != null) {
				Point connectionPoint = destinationView.CalculateConnection(e.Location);
				// Releasing on the same entity less than 10 units from the start point is treated as
				// a click rather than a link, so nothing is created.
				if (destinationView.Element != sourceView.Element || Microflows.Util.Distance(connectionPoint, sourcePercentages) >= 10) { // connection should not be too small
					string name = DomainModel.UniqueAssociationName(sourceView.Element.Name, destinationView.Element.Name);
					UndoManager.Do(DomainModel, string.Format("add association '{0}'", name),
					               delegate { AddAssociation(name, destinationView, connectionPoint); });
				}
			}
			Editor.SelectPointer();
		}

		void AddAssociation(string associationName, EntityView destinationView, Point connectionPoint) {
			// New associations start as Reference with the Default owner and Restrict deleting
			// behaviour on both sides, and both connection values come from the drag.
			var association = new Association(DomainModel, Guid.NewGuid(), associationName, sourceView.Element, destinationView.Element, AssociationType.Reference, AssociationOwner.Default, DeletingBehavior.Restrict, DeletingBehavior.Restrict, sourcePercentages, connectionPoint, "");
			DomainModel.AddAssociation(association);
			Editor.Selection.Set(AssociationView.CreateDummyView(association));
		}
	}
}
