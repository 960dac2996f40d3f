/*
 * Draws a straight line with a triangular arrowhead at the destination. The triangle is built from
 * the direction vector and its perpendicular, scaled by the arrow width and tip angle. A closed
 * head stops the line at the triangle's base and fills it. An open head runs the line to the
 * destination and draws only the two sides. The middle point uses the base midpoint as its end.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility.ArrowRenderer
{
	public class DirectedLine : StraightLine
	{
		private readonly bool closedArrowHead;
		private readonly Brush arrowHeadBrush;
		private readonly float arrowWidth;
		private readonly float arrowHeadAngleRadians;
		private readonly bool fillArrowHead = true;

		public DirectedLine(PointF origin, PointF destination, Brush arrowHeadBrush,
			bool closedArrowHead = true, float arrowWidth = 10, float arrowHeadAngleDegrees = 30)
			: base(origin, destination)
		{
			this.arrowHeadBrush = arrowHeadBrush;
			this.arrowWidth = arrowWidth;
			arrowHeadAngleRadians = Microflows.Flows.ArrowRenderer.DrawUtil.DegreeToRadian(arrowHeadAngleDegrees);
			this.closedArrowHead = closedArrowHead;
		}

		/// <summary>
		/// Dividing a and b by the vector length lets them scale the raw vectors directly. Example:
		/// a line from (0,0) to (100,0) with width 10 and angle 30° gives a = 0.05 and b ≈ 0.1866.
		/// The base midpoint is then about (81.34, 0), and the corners are at (81.34, 5) and
		/// (81.34, -5).
		/// </summary>
		private (PointF[] arrowHeadCoordinates, PointF arrowMiddle) GetArrowHeadCoordinates()
		{
			var arrowHeadCoordinates = new PointF[3];
			arrowHeadCoordinates[0] = destination;

			var vec = new Vector(destination.X - origin.X, destination.Y - origin.Y);
			var orthVec = new Vector(-vec[1], vec[0]);

			var vecLength = vec.Length;

			var a = arrowWidth/(2*vecLength);
			var b = arrowWidth/(2*(float) Math.Tan(arrowHeadAngleRadians/2)*vecLength);

			var arrowMiddle = new PointF(
					arrowHeadCoordinates[0].X + -b * vec[0],
					arrowHeadCoordinates[0].Y + -b * vec[1]);

			arrowHeadCoordinates[1] = new PointF(
					arrowMiddle.X + a*orthVec[0],
					arrowMiddle.Y + a*orthVec[1]);

			arrowHeadCoordinates[2] = new PointF(
				arrowMiddle.X + -a*orthVec[0],
				arrowMiddle.Y + -a*orthVec[1]);
			return (arrowHeadCoordinates, arrowMiddle);
		}

		/// <summary>
		/// The middle point then falls on the visible shaft, before the arrowhead.
		/// </summary>
		protected override PointF GetDestinationForMiddlePointCalculation()
		{
			return GetArrowHeadCoordinates().arrowMiddle;
		}

		public override void Draw(Graphics graphics, Pen pen)
		{
			var (arrowHeadCoordinates, arrowMiddle) = GetArrowHeadCoordinates();

			if (closedArrowHead)
			{
				graphics.DrawLine(pen, origin, arrowMiddle);
			}
			else
			{
				graphics.DrawLine(pen, origin, destination);
			}
			// Open heads are never filled.
			if (fillArrowHead && closedArrowHead)
			{
				graphics.FillPolygon(arrowHeadBrush, arrowHeadCoordinates);
			}
			// Only the brush and width are carried over from the given pen.
			var arrowHeadPen = new Pen(pen.Brush, pen.Width);
			if (closedArrowHead)
			{
				graphics.DrawPolygon(arrowHeadPen, arrowHeadCoordinates);
			}
			else
			{
				graphics.DrawLine(arrowHeadPen, arrowHeadCoordinates[0], arrowHeadCoordinates[1]);
				graphics.DrawLine(arrowHeadPen, arrowHeadCoordinates[0], arrowHeadCoordinates[2]);
			}
		}
	}
}
