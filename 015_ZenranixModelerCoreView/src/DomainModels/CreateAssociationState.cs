using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Draws a new association from a point on an entity's border; releasing on another entity's
    /// border creates it there.
    /// </summary>
    internal class CreateAssociationState : EditState
    {
        /// <summary>
        /// Releasing on the same entity closer than this (in percentages of the box) to the start
        /// point is a click, not a link.
        /// </summary>
        private const float MINIMUM_CONNECTION_DISTANCE = 10;

        private readonly EntityView sourceView;
        private readonly PointF sourcePoint;
        private readonly PointF sourcePercentages;

        internal CreateAssociationState(DomainModelEditor editor, EntityView sourceView, PointF mouse, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouse, keysPressedProvider)
        {
            this.sourceView = sourceView;
            // The source point is kept as percentages of the entity box, then converted to a
            // canvas point for the rubber-band line.
            sourcePercentages = sourceView.CalculateConnection(mouse);
            sourcePoint = sourceView.PercentagesToPoint(sourcePercentages);
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            base.Paint(graphics, visibleRect);
            graphics.DrawLine(StyleSheet.DragConnectionPointLinePen, sourcePoint, Mouse);
            EntityView destinationView = DomainModelView.FindEntityBorder(Mouse);
            destinationView?.DrawConnectionPoint(graphics, Mouse);
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            EntityView destinationView = DomainModelView.FindEntityBorder(e.Location);
            if (destinationView != null)
            {
                PointF connectionPoint = destinationView.CalculateConnection(e.Location);
                if (destinationView.Element != sourceView.Element || connectionPoint.Distance(sourcePercentages) >= MINIMUM_CONNECTION_DISTANCE)
                {
                    string name = DomainModel.GetUniqueAssociationName(sourceView.Element.Name, destinationView.Element.Name);
                    // The whole creation is one undoable step.
                    UndoManager.Do(DomainModel, $"add association '{name}'", () => AddAssociation(name, destinationView, connectionPoint));
                }
            }
            // A release anywhere returns to the pointer, whether or not a link was made.
            Editor.SelectPointer();
        }

        private void AddAssociation(string associationName, EntityView destinationView, PointF connectionPoint)
        {
            var association = new Association(DomainModel, Guid.NewGuid(), associationName, sourceView.Element, destinationView.Element, AssociationType.Reference, AssociationOwner.Default,
                DeletingBehavior.DeleteMeIfNoReferences, DeletingBehavior.DeleteMeIfNoReferences, (Location)sourcePercentages, (Location)connectionPoint, "");
            DomainModel.AddAssociation(association);
            // The new association is selected through a dummy view, since its real view is built
            // when the editor rebuilds.
            Editor.Selection.Set(AssociationView.CreateDummyView(association));
        }
    }
}
