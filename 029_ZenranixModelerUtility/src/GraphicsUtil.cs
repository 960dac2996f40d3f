/*
 * Extension helpers that paint gradients, rounded rectangles, aligned text, outlined paths, filled
 * ellipses and lines onto a System.Drawing Graphics. The rounded-rectangle methods get their
 * outline from DrawUtil.CreateRoundedRectangle, and the gradient variant passes its brush to
 * FillRoundedRectangle. Both text methods share one private layout routine. Outline and line
 * colors pass through GetPenColor, so a selected shape is stroked in the theme's selection border
 * color while its fill keeps the caller's color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility
{
	public static class GraphicsUtil
	{
		/// <summary>
		/// A pixel size laid out for 96 dpi, scaled to the screen's dpi.
		/// </summary>
		public static int FixForDpi(int dimension) => dimension.DpiAware();

		/// <summary>
		/// Default stroke width, in pixels, for the path and line helpers when no width is given.
		/// </summary>
		private const float PEN_WIDTH = 2.0f;

		public static void FillRectangleGradient(
			this Graphics graphics,
			Rectangle rect,
			Color color1,
			Color color2,
			LinearGradientMode mode = LinearGradientMode.Vertical)
		{
			// The brush rectangle starts at rect's corner but spans at least 10 pixels each way,
			// so it stays non-empty even when rect has zero width or height; a rect 4 pixels high
			// then shows only the first 4 of the 10 gradient pixels.
			var brush = new LinearGradientBrush(
				new Rectangle(rect.X, rect.Y, Math.Max(10, rect.Width), Math.Max(10, rect.Height)),
				color1,
				color2,
				mode);
			graphics.FillRectangle(brush, rect);
		}

		public static void DrawRoundedRectangle(
			this Graphics graphics,
			Pen pen,
			Rectangle rect,
			int cornerRadius = 3)
		{
			GraphicsPath path = DrawUtil.CreateRoundedRectangle(rect, cornerRadius);
			graphics.DrawPath(pen, path);
		}

		public static void FillRoundedRectangle(
			this Graphics graphics,
			Brush brush,
			Rectangle rect,
			int cornerRadius = 3)
		{
			GraphicsPath path = DrawUtil.CreateRoundedRectangle(rect, cornerRadius);
			graphics.FillPath(brush, path);
		}

		public static void FillRoundedRectangleGradient(
			this Graphics graphics,
			Rectangle rect,
			Color color1,
			Color color2,
			LinearGradientMode mode,
			int cornerRadius = 3)
		{
			// As FillRectangleGradient: the brush rectangle is at least 10×10.
			using (var brush = new LinearGradientBrush(
				new Rectangle(rect.X, rect.Y, Math.Max(10, rect.Width), Math.Max(10, rect.Height)),
				color1,
				color2,
				mode))
			{
				graphics.FillRoundedRectangle(brush, rect, cornerRadius);
			}
		}

		/// <summary>
		/// Draws the text left-aligned and vertically centred inside the rectangle, the given margin
		/// away from its left edge.
		/// </summary>
		public static void DrawTextLeftMiddle(this Graphics graphics, string text, Font font, Brush brush, Rectangle rect, int margin)
		{
			DrawTextInRectangle(graphics, text, font, brush, rect, margin, StringAlignment.Near);
		}

		/// <summary>
		/// Draws the text centred in both directions inside the rectangle less the given margin.
		/// </summary>
		public static void DrawTextCenterMiddle(this Graphics graphics, string text, Font font, Brush brush, Rectangle rect, int margin)
		{
			DrawTextInRectangle(graphics, text, font, brush, rect, margin, StringAlignment.Center);
		}

		private static void DrawTextInRectangle(Graphics graphics, string text, Font font, Brush brush, Rectangle rect, int margin, StringAlignment alignment)
		{
			// The margin is removed from both sides: X 20, width 100 and margin 8 give X 28, width
			// 84; a margin over half the width clamps the width to 0 rather than letting it go
			// negative.
			var textRect = new Rectangle(rect.X + margin, rect.Y, Math.Max(0, rect.Width - margin * 2), rect.Height);
			// Text is always centred vertically, and text that does not fit is cut off with an
			// ellipsis.
			using (var format = new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			{
				graphics.DrawString(text, font, brush, textRect, format);
			}
		}

		public static void DrawAndFillPath(
			this Graphics graphics, 
			GraphicsPath path, 
			Color pathColor,
			bool isSelected = false)
		{
			// The fill color comes from ColorUtil.Lerp of the outline color toward white with
			// factor 0.4, so callers pass a single color.
			var fillColor = ColorUtil.Lerp(pathColor, Color.White, 0.4f);

			DrawAndFillPath(graphics, path, pathColor, fillColor, PEN_WIDTH, isSelected);
		}

		public static void DrawAndFillPath(
			this Graphics graphics,
			GraphicsPath path,
			Color pathColor,
			Color fillColor,
			float penWidth = PEN_WIDTH,
			bool isSelected = false)
		{
			using (SolidBrush shadowBrush = new SolidBrush(fillColor))
			using (Pen pen = new Pen(GetPenColor(pathColor, isSelected), penWidth))
			{
				// Filling first keeps the outline stroke on top of the fill along the path edge.
				graphics.FillPath(shadowBrush, path);
				graphics.DrawPath(pen, path);
			}
		}

		public static void DrawCircle(this Graphics graphics, RectangleF outerShape, Color color)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddEllipse(outerShape);
				// Only a fill is painted, with no outline, so this shape takes no selection state.
				graphics.FillPath(new SolidBrush(color), path);
			}
		}

		public static void DrawLine(
			this Graphics graphics, 
			Point start, 
			Point end, 
			Color color,
			bool isSelected)
		{
			using (Pen blackPen = new Pen(GetPenColor(color, isSelected), PEN_WIDTH))
			{
				graphics.DrawLine(blackPen, start, end);
			}
		}

		/// <summary>
		/// Selection replaces the caller's color with ColorScheme.Border.Selection; only strokes
		/// use this, never fills.
		/// </summary>
		private static Color GetPenColor(Color color, bool isSelected)
		{
			if (isSelected)
			{
				return ColorScheme.Border.Selection;
			}

			return color;
		}
	}
}
