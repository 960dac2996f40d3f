/*
 * Plain line segment implementing ILine. GetMiddlePoint averages the origin with an end point that
 * subclasses can move through the virtual hook.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility.ArrowRenderer
{
	public class StraightLine : ILine
	{
		protected readonly PointF origin;
		protected readonly PointF destination;

		public StraightLine(PointF origin, PointF destination)
		{
			this.origin = origin;
			this.destination = destination;
		}

		public virtual void Draw(Graphics graphics, Pen pen)
		{
			graphics.DrawLine(pen, origin, destination);
		}

		protected virtual PointF GetDestinationForMiddlePointCalculation()
		{
			return destination;
		}

		public Point GetMiddlePoint()
		{
			var destinationPoint = GetDestinationForMiddlePointCalculation();
			// The sum is cast to int before integer division, so x = 1.5 + 2.6 = 4.1 becomes 4 and
			// then 2.
			return new Point((int)(origin.X + destinationPoint.X) / 2, (int)(origin.Y + destinationPoint.Y) / 2);
		}

		public float GetDistance(PointF point)
		{
			// Both endpoints and the point are rounded to whole pixels before Distance.ToLine.
			return Distance.ToLine(Point.Round(point), Point.Round(origin), Point.Round(destination));
		}

		public bool GoesThrough(RectangleF rectangle)
		{
			// Always false, so rectangle crossing tests never match a straight line.
			return false;
		}
	}
}
