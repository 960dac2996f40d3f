using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Drawing helpers for the System.Drawing (WinForms) editors: rectangles around a middle point,
	/// rounded outlines, distances and right-aligned text.
	/// </summary>
	public static class DrawUtil
	{
		/// <summary>
		/// A rectangle of the given size with its centre on the given point.
		/// </summary>
		public static Rectangle GetRectangle(Point middle, Size size)
		{
			return new Rectangle(middle.X - size.Width / 2, middle.Y - size.Height / 2, size.Width, size.Height);
		}

		/// <summary>
		/// A closed path along the rectangle with arcs of the given radius in its corners; the radius
		/// is capped at half the shorter side.
		/// </summary>
		public static GraphicsPath CreateRoundedRectangle(Rectangle rect, int cornerRadius)
		{
			var path = new GraphicsPath();
			int radius = Math.Min(cornerRadius, Math.Min(rect.Width, rect.Height) / 2);
			if (radius <= 0)
			{
				path.AddRectangle(rect);
				return path;
			}

			int diameter = radius * 2;
			path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);
			path.AddArc(rect.Right - diameter, rect.Top, diameter, diameter, 270, 90);
			path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
			path.AddArc(rect.Left, rect.Bottom - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return path;
		}

		/// <summary>
		/// The point of the segment from lineStart to lineEnd that lies closest to the given point.
		/// </summary>
		public static PointF GetClosestPointOnLine(Point point, Point lineStart, Point lineEnd)
		{
			float dx = lineEnd.X - lineStart.X;
			float dy = lineEnd.Y - lineStart.Y;
			float lengthSquared = dx * dx + dy * dy;
			if (lengthSquared == 0)
				return lineStart;

			float t = ((point.X - lineStart.X) * dx + (point.Y - lineStart.Y) * dy) / lengthSquared;
			t = Math.Max(0, Math.Min(1, t));
			return new PointF(lineStart.X + t * dx, lineStart.Y + t * dy);
		}

		public static float Distance(Point first, Point second)
		{
			float dx = first.X - second.X;
			float dy = first.Y - second.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Draws the text right-aligned and vertically centred inside the rectangle, the given margin
		/// away from its right edge.
		/// </summary>
		public static void DrawTextRight(Graphics graphics, string text, Font font, Brush brush, Rectangle rect, int margin)
		{
			var textRect = new Rectangle(rect.X + margin, rect.Y, Math.Max(0, rect.Width - margin * 2), rect.Height);
			using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			{
				graphics.DrawString(text, font, brush, textRect, format);
			}
		}
	}
}
