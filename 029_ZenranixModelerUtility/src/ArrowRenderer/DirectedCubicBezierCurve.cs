/*
 * Adds an arrowhead at Destination to a Bézier curve. The head height comes from the arrow width
 * and tip angle, and the sample whose distance to Destination best matches that height becomes the
 * arrow base. Draw stops the curve at that base and draws a triangle whose tip is at Destination.
 * The middle point is measured only on the curve before the base, through the overridden section
 * hook.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility.ArrowRenderer
{
	public class DirectedCubicBezierCurve : CubicBezierCurve
	{
		private readonly Brush arrowHeadBrush;
		private readonly bool closedArrow;
		private readonly float arrowWidth;
		private readonly float arrowHeadAngleRadians;
		/// <summary>
		/// Nothing in this class assigns it after initialization, so every Draw fills the head.
		/// </summary>
		private bool fillArrowHead = true;

		public DirectedCubicBezierCurve(PointF origin, PointF destination, PointF controlPoint1, PointF controlPoint2,
			Brush arrowHeadBrush, bool closedArrow = true,
			float arrowWidth = 15, float arrowHeadAngleDegrees = 30)
			: base(origin, destination, controlPoint1, controlPoint2)
		{
			this.arrowHeadBrush = arrowHeadBrush;
			this.closedArrow = closedArrow;
			this.arrowWidth = arrowWidth;
			arrowHeadAngleRadians = Microflows.Flows.ArrowRenderer.DrawUtil.DegreeToRadian(arrowHeadAngleDegrees);
		}

		/// <summary>
		/// Splits at index / 100 and keeps the first part, so the arrowhead is left out of the
		/// middle-point search.
		/// </summary>
		protected override CubicBezierCurve GetValidSectionOfCurveForMiddlePointCalculation()
		{
			var bezierCurveNodes = GetBezierCurveNodes();

			var arrowHeadHeight = GetArrowHeadHeight();
			var nearestBezierNode = GetNearestBezierNodeToArrowBase(bezierCurveNodes, arrowHeadHeight);

			return Split(nearestBezierNode / 100f).bezier1;
		}

		/// <summary>
		/// Height of an isosceles triangle with base arrowWidth and apex angle
		/// arrowHeadAngleRadians, that is (width / 2) / tan(angle / 2). The defaults 15 and 30°
		/// give 7.5 / 0.268, about 28.
		/// </summary>
		private float GetArrowHeadHeight()
		{
			return arrowWidth / (2 * (float)Math.Tan(arrowHeadAngleRadians / 2));
		}

		/// <summary>
		/// Steps back from the second-to-last sample, tracking how far each sample's distance to
		/// Destination is from the wanted height. It stops once that mismatch exceeds the best
		/// found so far, so it returns the first local best match. A node is only taken when its
		/// mismatch is no larger than the height itself; otherwise Length - 2 is kept.
		/// </summary>
		private int GetNearestBezierNodeToArrowBase(PointF[] bezierLine, float arrowHeadHeight)
		{
			var min = arrowHeadHeight;

			var arrowBaseIndex = bezierLine.Length - 2;
			for (var i = bezierLine.Length - 2; i >= 1; --i)
			{
				var distance = bezierLine[i].GetDistance(Destination);
				var nodeDistance = Math.Abs(arrowHeadHeight - distance);

				if (nodeDistance > min)
				{
					break;
				}

				min = nodeDistance;
				arrowBaseIndex = i;
			}
			return arrowBaseIndex;
		}

		public override void Draw(Graphics g, Pen pen)
		{
			var bezierCurveNodes = GetBezierCurveNodes();
			var arrowHeadHeight = GetArrowHeadHeight();
			var arrowBaseIndex = GetNearestBezierNodeToArrowBase(bezierCurveNodes, arrowHeadHeight);

			var arrowBase = bezierCurveNodes[arrowBaseIndex];
			// Uses the real distance from base to tip, so the corners below are placed from the
			// actual base and not the ideal height.
			arrowHeadHeight = arrowBase.GetDistance(Destination);

			var arrowHeadCoordinates = new PointF[3];
			arrowHeadCoordinates[0] = Destination;
			// Scales the base-to-tip vector to length arrowWidth / 2. Rotating it by +90° and -90°
			// around the base gives the two back corners, which lie arrowWidth apart.
			var multiplier = arrowWidth/(2*arrowHeadHeight);
			arrowHeadCoordinates[1] = new PointF(
					arrowBase.X + multiplier * (arrowBase.Y - Destination.Y),
					arrowBase.Y + multiplier * (Destination.X - arrowBase.X)
			);
			arrowHeadCoordinates[2] = new PointF(
					arrowBase.X + multiplier * (Destination.Y - arrowBase.Y),
					arrowBase.Y + multiplier * (arrowBase.X - Destination.X)
			);

			// The curve ends at the base sample, so it does not run through the filled tip.
			g.DrawCurve(pen, bezierCurveNodes, 0, arrowBaseIndex);
			if (fillArrowHead)					
				g.FillPolygon(arrowHeadBrush, arrowHeadCoordinates);					

			// The new pen copies only the brush and width, so other settings of the given pen,
			// such as dash style, are not applied to the head.
			var arrowHeadPen = new Pen(pen.Brush, pen.Width);
			// An open arrow still gets filled above; only its outline leaves out the back edge.
			if (closedArrow)
			{
				g.DrawPolygon(arrowHeadPen, arrowHeadCoordinates);
			}
			else
			{
				g.DrawLine(arrowHeadPen, arrowHeadCoordinates[0], arrowHeadCoordinates[1]);
				g.DrawLine(arrowHeadPen, arrowHeadCoordinates[0], arrowHeadCoordinates[2]);
			}
		}
	}
}
