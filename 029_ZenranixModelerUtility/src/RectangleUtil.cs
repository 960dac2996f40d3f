/*
 * Extension helpers that pick anchor points on a Rectangle, build a square around a point, grow or
 * shrink a rectangle about its centre, and map it through a WPF Matrix. Each result is rounded to
 * whole pixels.
 */
using System;
using System.Drawing;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Drawing.Point;

namespace Zenranix.Modeler.Utility {
	public static class RectangleUtil {
		private static int GetMiddleY(this Rectangle rect) {
			// Integer division truncates: Y 10 and height 5 give 12.
			return rect.Y + rect.Height / 2;
		}

		private static int GetCenterX(this Rectangle rect) {
			return rect.X + rect.Width / 2;
		}

		#region return CORNERS

		public static Point GetTopLeft(this Rectangle rect) {
			return rect.Location;
		}

		public static Point GetTopCenter(this Rectangle rect) {
			return new Point(rect.GetCenterX(), rect.Top);
		}

		/// <summary>
		/// Right and Bottom are X + Width and Y + Height, one past the last pixel inside.
		/// </summary>
		public static Point GetTopRight(this Rectangle rect) {
			return new Point(rect.Right, rect.Top);
		}

		public static Point GetMiddleLeft(this Rectangle rect) {
			return new Point(rect.Left, rect.GetMiddleY());
		}
		public static Point GetMiddlePoint(this Rectangle rect) {
			return new Point(rect.GetCenterX(), rect.GetMiddleY());
		}

		public static Point GetMiddleRight(this Rectangle rect) {
			return new Point(rect.Right, rect.GetMiddleY());
		}

		public static Point GetBottomLeft(this Rectangle rect) {
			return new Point(rect.Left, rect.Bottom);
		}

		public static Point GetBottomCenter(this Rectangle rect) {
			return new Point(rect.GetCenterX(), rect.Bottom);
		}

		public static Point GetBottomRight(this Rectangle rect) {
			return new Point(rect.Right, rect.Bottom);
		}
		#endregion

		public static RectangleF ToRectangleOfSize(this Point middlePoint, int size) {
			// Half the size is truncated: point (10,10) and size 5 give a square from (8,8) to
			// (13,13), so odd sizes sit one pixel right and down.
			int x = middlePoint.X - (size / 2);
			int y = middlePoint.Y - (size / 2);
			return new RectangleF(x, y, size, size);
		}

		public static Rectangle ScaleFromCenter(this Rectangle rect, double scaleFactor) {
			// Convert.ToInt32 rounds halves to even. A 100 by 50 rect at (0,0) with factor 1.5
			// becomes 150 by 75 at (-25,-12), keeping its centre.
			int w = Convert.ToInt32(rect.Width * scaleFactor);
			int h = Convert.ToInt32(rect.Height * scaleFactor);

			int x = rect.X - (w - rect.Width) / 2;
			int y = rect.Y - (h - rect.Height) / 2;

			return new Rectangle(x, y, w, h);
		}

		public static Rectangle ScaleFromCenter(this Rectangle rect, Size size) {
			// size is added to the dimensions: (10,6) moves the corner by (-5,-3) and grows width
			// by 10 and height by 6; an odd amount puts the extra pixel right or bottom.
			int x = rect.X - (size.Width / 2);
			int y = rect.Y - (size.Height / 2);

			return new Rectangle(x, y, rect.Width + size.Width, rect.Height + size.Height);
		}

		public static Rectangle Transform(this Rectangle rect, Matrix transformation) {
			// Only the top-left and bottom-right corners are mapped, and the result is rebuilt
			// from them, so it stays axis-aligned.
			System.Windows.Point topLeft = transformation.Transform(new System.Windows.Point(rect.Left, rect.Top));
			System.Windows.Point bottomRight = transformation.Transform(new System.Windows.Point(rect.Right, rect.Bottom));
			return new Rectangle(
				Convert.ToInt32(topLeft.X),
				Convert.ToInt32(topLeft.Y),
				Convert.ToInt32(bottomRight.X - topLeft.X),
				Convert.ToInt32(bottomRight.Y - topLeft.Y));
		}
	}
}
