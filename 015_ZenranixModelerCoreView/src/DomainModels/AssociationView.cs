/*
 * Draws an association between two entity views on a domain model diagram and answers hit tests
 * for it. The constructor turns the stored connection percentages into endpoints on the parent and
 * child views, then derives the cardinality label points from them. Paint recomputes the name
 * rectangle and the two connector rectangles and stops if the bounding box is off screen.
 * Otherwise it draws the line, the connector circles when the view is selected, and the problem
 * counts. FindView and GetBoundingBox use the rectangles left by the last Paint.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    class AssociationView : AbstractAssociationView<Association>
    {
        private readonly Selection selection;
        private RectangleF parentConnectRectangle;
        private RectangleF childConnectRectangle;
        private RectangleF nameRectangle;
    
        public AssociationView([NotNull] Association association, [NotNull] Selection selection, [NotNull] EntityView parentView, [NotNull] EntityView childView, bool showAssociationNames) : base(association, showAssociationNames)
        {
            this.selection = selection ?? throw new ArgumentNullException(nameof(selection));
            ParentView = parentView ?? throw new ArgumentNullException(nameof(parentView));
            ChildView = childView ?? throw new ArgumentNullException(nameof(childView));
        
            parentPoint = parentView.PercentagesToPoint(association.ParentConnection);
            childPoint = childView.PercentagesToPoint(association.ChildConnection);
        
            // Each cardinality point is computed from its own end toward the other end, which is
            // why the arguments are swapped for the child.
            parentCardinalityPoint = ComputeCardinalityPoint(parentPoint, childPoint);
            childCardinalityPoint = ComputeCardinalityPoint(childPoint, parentPoint);
        }
        
        public static IDomainView CreateDummyView(Association association)
        {
            // The dummy view holds only the association. It has no selection or entity views and
            // does not show the name.
            return new AssociationView(association);
        }
        
        private AssociationView(Association association) : base(association, false)
        {
        }
        
        public override RectangleF GetBoundingBox(RectangleF _nameRectangle)
        {
            var bbox = base.GetBoundingBox(_nameRectangle);
            // Widens the base box to cover the line between the endpoints, then the arrow head and
            // both connector rectangles. The connector rectangles stay empty until Paint sets
            // them.
            bbox.Union(new RectangleF(parentPoint, childPoint));
            bbox = AddArrowHeadBoundingBox(bbox);
            bbox.Union(parentConnectRectangle);
            bbox.Union(childConnectRectangle);
            return bbox;
        }
    
        protected override PointF GetNameRectangleMiddlePoint() => PercentageOfLineToPoint(parentPoint, childPoint, 50);
    
        public EntityView ParentView { get; }
    
        public EntityView ChildView { get; }
    
        public void Paint(Drawing.IGraphics graphics, RectangleF visibleRect)
        {
            var selected = selection.Contains(this);
            nameRectangle = CalculateNameRectangle(Element.Name, graphics, selected);
        
            // These must be set before the bounding box below, so that the box includes the
            // connectors.
            parentConnectRectangle = ParentView.PercentagesToRectangle(Element.ParentConnection);
            childConnectRectangle = ChildView.PercentagesToRectangle(Element.ChildConnection);
        
            var bbox = GetBoundingBox(nameRectangle);
            // Returning here skips drawing, but the name and connector rectangles have already
            // been updated for hit testing.
            if (!visibleRect.Intersects(bbox))
                return;
        
            if (selected)
            {
                graphics.FillEllipse(StyleSheet.AssociationCircleBrush, parentConnectRectangle);
                graphics.FillEllipse(StyleSheet.AssociationCircleBrush, childConnectRectangle);
            }
        
            DrawAssociation(graphics, selected, false, nameRectangle);
            ProblemHighlight.PaintProblemCounts(graphics, Element, nameRectangle.TopRight, true);
        }
        
        public AssociationView FindView(PointF location)
        {
            // A point within 5 units of the line counts as a hit. For example, a click 3 units off
            // the line selects the association, while one 6 units off only does if it falls inside
            // the name rectangle.
            var nearLine = DomainModelViewUtil.DistanceToLine(location, parentPoint, childPoint) < 5;
            var inRectangle = nameRectangle.Contains(location);
        
            if (!(nearLine || inRectangle))
                return null;
        
            return this;
        }
    
        /// <summary>
        /// Recomputes the rectangle from the association's current connection rather than the
        /// stored one, so it reflects a change made since the last paint.
        /// </summary>
        internal bool CloseToParentConnectionPoint(PointF point) => ParentView.PercentagesToRectangle(Element.ParentConnection).Contains(point);
        internal bool CloseToChildConnectionPoint(PointF point) => ChildView.PercentagesToRectangle(Element.ChildConnection).Contains(point);
        public override void Delete() => Element.Container.DeleteAssociation(Element);
    
        public override void Edit() => AbstractAssociationView.EditAssociation(Element, null);
    }
}
