/*
 * Adds two geometry helpers: one rounds a float size up to a whole-number Size, the other turns
 * any two opposite corner points into a rectangle.
 */
using Eto.Drawing;
using System;

namespace Zenranix.Modeler.Core.View.Drawing
{
	public static class DrawUtil
	{
		public static Size Ceiling(this SizeF size)
		{
			// Each side is rounded up separately, so 12.1×3.0 becomes 13×3.
			return new Size((int)Math.Ceiling((double)size.Width), (int)Math.Ceiling((double)size.Height));
		}

		public static RectangleF GetRectangle(PointF first, PointF second)
		{
			// Corners can be given in any order. For example, (10,5) and (2,8) give left 2, top 5,
			// width 8, height 3.
			float left = Math.Min(first.X, second.X);
			float top = Math.Min(first.Y, second.Y);
			float width = Math.Max(first.X, second.X) - Math.Min(first.X, second.X);
			float height = Math.Max(first.Y, second.Y) - Math.Min(first.Y, second.Y);
			return new RectangleF(left, top, width, height);
		}
	}
}
