using System;
using System.Drawing;

using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public class Util
	{
		public const int GRID_SIZE = 5;

		/// <summary>
		///   The grid size under the name the drawing code of the microflow objects reads it by
		/// </summary>
		public const int GridSize = GRID_SIZE;

		/// <summary>
		///   The rectangle of the given size centred on the middle point
		/// </summary>
		public static Rectangle GetRectangle(Location middlePoint, Size size)
		{
			return new Rectangle(middlePoint.X - size.Width / 2, middlePoint.Y - size.Height / 2, size.Width, size.Height);
		}

		/// <summary>
		///   The rectangle spanned by two corner points, in either order
		/// </summary>
		public static Rectangle GetRectangle(Location first, Location second)
		{
			return Rectangle.FromLTRB(Math.Min(first.X, second.X), Math.Min(first.Y, second.Y), Math.Max(first.X, second.X), Math.Max(first.Y, second.Y));
		}

		/// <summary>
		///   The middle point of a rectangle
		/// </summary>
		public static Point GetMiddlePoint(Rectangle rectangle)
		{
			return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
		}

		/// <summary>
		///   Calculates the grid location of a point, by rounding the point coordinates to the grid size
		/// </summary>
		public static Location SnapToGrid(Location point)
		{
			return new Location(SnapToGrid(point.X), SnapToGrid(point.Y));
		}

		/// <summary>
		///   Calculates the grid location of a coordinate, by rounding the coordinate to the grid size
		/// </summary>
		public static int SnapToGrid(int coordinate)
		{
			/* To ensure that 0 is rounded to 0 */
			if (coordinate >= 0)
				coordinate += GRID_SIZE >> 1;
			else
				coordinate -= GRID_SIZE >> 1;

			// Integer division truncates toward zero, so the value is first moved half a grid away
			// from zero. 7→9→5, 8→10→10, -8→-10→-10.
			return GRID_SIZE * (coordinate / GRID_SIZE);
		}

		/// <summary>
		///   Calculates the 2xgrid location of a point, by rounding the point coordinates to the 2x grid size
		/// </summary>
		public static Location SnapToTwiceGrid(Location point)
		{
			return new Location(SnapToTwiceGrid(point.X), SnapToTwiceGrid(point.Y));
		}

		/// <summary>
		///   Calculates the 2xgrid location of a coordinate, by rounding the coordinate to the 2x grid size
		/// </summary>
		public static int SnapToTwiceGrid(int coordinate)
		{
			// Rounds to the nearest 10 for non-negative input: 14→10, 15→20.
			return 10 * ((coordinate + 5) / 10);
		}

		/// <summary>
		///   Calculates new 2xgrid location of a coordinate given the start, using SnapToTwiceGrid
		/// </summary>
		public static int IncreaseToTwiceGrid(int coordinate)
		{
			// Rounds non-negative input up to a multiple of 10: 23→30.
			if (coordinate % 10 == 0)
				return coordinate;
			else
				return ((coordinate / 10) + 1) * 10;
		}

		/// <summary>
		///   Calculates new 2xgrid location of a coordinate given the start, using SnapToTwiceGrid
		/// </summary>
		public static int DecreaseToTwiceGrid(int coordinate)
		{
			// Rounds non-negative input down to a multiple of 10: 27→20.
			if (coordinate % 10 == 0)
				return coordinate;
			else
				return (coordinate / 10) * 10;
		}

		/// <summary>
		///   The Pythagorean Theorem to calculate the distance between two points
		/// </summary>
		public static float Distance(Location p0, Location p1)
		{
			return (float)Math.Sqrt(Math.Pow(p0.X - p1.X, 2) + Math.Pow(p0.Y - p1.Y, 2));
		}

		/// <summary>
		/// Only zoom below 100% scales; 50% turns 10 into 20.
		/// </summary>
		public static int AdjustForZoomOut(int zoomPercentage, int value)
		{
			if (zoomPercentage >= 100)
			{
				return value;
			}

			return AdjustForZoom(zoomPercentage, value);
		}

		/// <summary>
		/// 100 * value is computed in int and truncated: 7 at 30% gives 23. A zoom of 0 throws
		/// DivideByZeroException, while the float overload returns infinity.
		/// </summary>
		public static int AdjustForZoom(int zoomPercentage, int value)
		{
			// inverse zoom.
			var result = 100 * value / zoomPercentage;
			return result;
		}

		public static float AdjustForZoom(int zoomPercentage, float value)
		{
			// inverse zoom.
			var result = 100 * value / zoomPercentage;
			return result;
		}
	}
}
