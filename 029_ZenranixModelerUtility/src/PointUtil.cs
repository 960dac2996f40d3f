/*
 * Vector arithmetic on PointF: scaling by a factor, component-wise addition and Euclidean
 * distance.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility {
	public static class PointUtil {
		public static PointF Multiply(this float factor, PointF point) {
			return new PointF(factor * point.X, factor * point.Y);
		}

		public static PointF AddPoints(PointF point1, PointF point2) {
			return new PointF(point1.X + point2.X, point1.Y + point2.Y);
		}

		public static float GetDistance(this PointF p1, PointF p2) {
			// Points (0,0) and (3,4) give sqrt(9 + 16) = 5.
			return (float)Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
		}
	}
}
