#region Using directives

using System;
using Eto.Drawing;

#endregion

namespace Zenranix.Modeler.Core.View.Common
{
	/// <summary>
	/// Provides useful services for drawing.
	/// </summary>
	public static class DrawUtil
	{
		/// <summary>
		/// Creates a <see cref="Size"/> from given size rounding to ceilings.
		/// </summary>
		/// <param name="size">The actual size.</param>
		public static Size Ceiling(this SizeF size)
		{
			// Rounds up so the integer size always covers the float size. For example, 10.2 x 3.0
			// becomes 11 x 3.
			return new Size((int) Math.Ceiling(size.Width), (int) Math.Ceiling(size.Height));
		}

		/// <summary>
		/// Creates a rectangle spanned by two points.
		/// </summary>
		/// <param name="first">First corner point.</param>
		/// <param name="second">Opposite corner point.</param>
		public static RectangleF GetRectangle(PointF first, PointF second)
		{
			var x = Math.Min(first.X, second.X);
			var y = Math.Min(first.Y, second.Y);
			// Width and height are never negative, whatever the corner order. For example, (5,1)
			// and (2,4) give x 2, y 1, width 3 and height 3.
			var width = Math.Max(first.X, second.X) - Math.Min(first.X, second.X);
			var height = Math.Max(first.Y, second.Y) - Math.Min(first.Y, second.Y);
			return new RectangleF(x, y, width, height);
		}

		/// <summary>
		/// Converts degree to radian
		/// </summary>
		/// <param name="angle">Angle in degrees that is to be converted to radian</param>
		/// <returns>Angle converted to radian</returns>
		public static float DegreeToRadian(float angle)
		{
			// Computed in double and then narrowed to float. For example, 90 becomes about 1.5708.
			return (float) (Math.PI * angle / 180.0);
		}
	}
}
