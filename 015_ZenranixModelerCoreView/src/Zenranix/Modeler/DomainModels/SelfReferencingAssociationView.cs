/*
 * Draws an association from an entity to itself as a circle at the top-right corner of the
 * entity's rectangle. All sizes grow with the index passed in, so each further self-association on
 * one entity gets a larger circle. The constructor computes all geometry once: the circle centre
 * and bounds, the arrowhead anchor on the entity's right edge, the label point above the circle,
 * and both cardinality points. Paint skips drawing when the bounding box lies outside the visible
 * area. FindView hit-tests the circle outline and the name rectangle stored by the last Paint.
 */
using System;

using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.DomainModels;

namespace Zenranix.Modeler.DomainModels
{
	internal class SelfReferencingAssociationView : AbstractAssociationView<Association>
	{
		private const float CIRCLES_RADIUS_FACTOR = 35.0f;
		private const float SIDE_DISTANCE_FACTOR = 20;
		private const float MULTIPLICITY_CIRCLE_CENTER_TO_EDGE_DISTANCE = 20;
		private const int ARROW_LINE_1_OFFSET_X = 12;
		private const int ARROW_LINE_1_OFFSET_Y = -5;
		private const int ARROW_LINE_2_OFFSET_X = 8;
		private const int ARROW_LINE_2_OFFSET_Y = 9;

		private readonly Selection selection;
		private readonly Association association;

		private readonly RectangleF circleBoundingBox;
		private readonly PointF labelPoint;
		private readonly Point center;
		private readonly Point childAnchor;
		private readonly float radiusF;

		private RectangleF nameRectangle;

		public SelfReferencingAssociationView(Association association, Selection selection, int index, EntityView parentView, bool showAssociationNames) : base(association, showAssociationNames)
		{
			this.association = association;
			this.selection = selection;

			var rect = parentView.Rectangle;
			var points = new PointF(rect.Right, rect.Top);

			//calculate radius of circle
			radiusF = (index + 1) * CIRCLES_RADIUS_FACTOR;
			var sideDistance = (index + 1) * SIDE_DISTANCE_FACTOR;
			// auxX is chosen so that the circle, centred auxX right of and auxX above the corner,
			// passes through childAnchor, which lies sideDistance below the corner. For index 0,
			// radius 35 and side distance 20 give a cathetus of about 25.28 and an auxX of about
			// 12.64.
			var cathetus = (float)(-sideDistance + Math.Sqrt(radiusF * radiusF * 2 - sideDistance * sideDistance));
			var auxX = cathetus / 2;
			var hypotenuse = MULTIPLICITY_CIRCLE_CENTER_TO_EDGE_DISTANCE;
			// The offset from the centre to the circle points that lie 20 from the corner. For
			// index 0 this is sqrt(1225 - 7.36²), about 34.22.
			var circleCenterToCardinalityDistanceY = (float)Math.Sqrt((radiusF * radiusF) - (hypotenuse - auxX) * (hypotenuse - auxX));

			var centerF = points + new SizeF(auxX, -auxX);
			center = Point.Round(centerF);
			circleBoundingBox = new RectangleF(centerF - new SizeF(radiusF, radiusF), new SizeF(radiusF * 2, radiusF * 2));
			childAnchor = Point.Round(points + new SizeF(0, sideDistance));

			labelPoint = centerF + new SizeF(0, -radiusF);
			// Both cardinality points lie on the circle. For index 0, the parent point is about
			// (-21.6, -20) from the corner and the child point about (20, 21.6).
			parentCardinalityPoint = points + new SizeF(auxX - circleCenterToCardinalityDistanceY, -MULTIPLICITY_CIRCLE_CENTER_TO_EDGE_DISTANCE);
			childCardinalityPoint = points + new SizeF(MULTIPLICITY_CIRCLE_CENTER_TO_EDGE_DISTANCE, -auxX + circleCenterToCardinalityDistanceY);
		}

		protected override PointF GetNameRectangleMiddlePoint()
		{
			return labelPoint;
		}

		public override RectangleF GetBoundingBox(RectangleF _nameRectangle)
		{
			var boundingBox = base.GetBoundingBox(_nameRectangle);
			boundingBox.Union(circleBoundingBox);
			// The arrowhead lines count toward the box only when DrawCircle draws them, which is
			// for the Default owner.
			if (Element.Owner == AssociationOwner.Default)
			{
				boundingBox.Union(new RectangleF(childAnchor.X, childAnchor.Y, ARROW_LINE_1_OFFSET_X, ARROW_LINE_1_OFFSET_Y));
				boundingBox.Union(new RectangleF(childAnchor.X, childAnchor.Y, ARROW_LINE_2_OFFSET_X, ARROW_LINE_2_OFFSET_Y));
			}
			return boundingBox;
		}

		public void Paint(Core.View.Drawing.IGraphics graphics, RectangleF visibleRect)
		{
			bool isSelected = selection.Contains(this);
			// Stored for FindView, so label hit-testing uses the rectangle from the most recent
			// paint; before any paint it is the default rectangle.
			nameRectangle = CalculateNameRectangle(Element.Name, graphics, isSelected);

			RectangleF associationBoundingBox = GetBoundingBox(nameRectangle);

			if (!visibleRect.Intersects(associationBoundingBox))
				return;

			Pen pen = isSelected ? StyleSheet.SelectedAssociationPen : StyleSheet.NormalAssociationPen;

			DrawCircle(graphics, pen);
			// Cardinalities
			DrawCardinalities(graphics, association, parentCardinalityPoint, childCardinalityPoint);
			if (showAssociationNames || isSelected)
				DrawAssociationName(graphics, nameRectangle);

			ProblemHighlight.PaintProblemCounts(graphics, Element, nameRectangle.TopRight, true);
		}

		private void DrawCircle(Core.View.Drawing.IGraphics graphics, Pen pen)
		{
			graphics.DrawEllipse(pen, circleBoundingBox);
			if (Element.Owner == AssociationOwner.Default)
				DrawArrowHead(graphics, pen);
		}

		private void DrawArrowHead(Core.View.Drawing.IGraphics graphics, Pen pen)
		{
			graphics.DrawLine(pen, childAnchor, childAnchor + new Size(ARROW_LINE_1_OFFSET_X, ARROW_LINE_1_OFFSET_Y));
			graphics.DrawLine(pen, childAnchor, childAnchor + new Size(ARROW_LINE_2_OFFSET_X, ARROW_LINE_2_OFFSET_Y));
		}

		public SelfReferencingAssociationView FindView(PointF location)
		{
			// A point is over the circle when it is within 5 units of the outline on either side.
			// For example, with radius 35 a distance of 38 hits and 41 misses.
			var overCircle = Math.Abs(location.Distance(center) - radiusF) < 5;
			var overText = nameRectangle.Contains(location);

			if (!overCircle && !overText)
				return null;
			return this;
		}

		public override void Edit()
		{
			AbstractAssociationView.EditAssociation(association, null);
		}

		public override void Delete()
		{
			Element.Container.DeleteAssociation(Element);
		}
	}
}
