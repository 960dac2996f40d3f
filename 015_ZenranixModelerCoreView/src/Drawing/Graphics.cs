/*
 * Wraps an Eto Graphics object behind IGraphics and turns on anti-aliasing at construction. Most
 * methods pass straight through to Eto. Text measuring goes through a caller-supplied
 * FormattedText, and Dispose releases the wrapped object and records that it did so.
 */
using Eto.Drawing;
using Zenranix.Common;
using System;

namespace Zenranix.Modeler.Core.View.Drawing
{
	internal class Graphics : IGraphics, IDisposable
	{
		private readonly global::Eto.Drawing.Graphics graphics;

		public bool IsDisposed { get; private set; }

		internal Graphics([NotNull] global::Eto.Drawing.Graphics graphics)
		{
			// A null argument throws at once, so every later call has a wrapped object to use.
			this.graphics = graphics ?? throw new ArgumentNullException(nameof(graphics));
			this.graphics.AntiAlias = true;
		}

		public SizeF MeasureString(string text, global::Eto.Drawing.Font font)
		{
			return graphics.MeasureString(font, text);
		}

		public SizeF MeasureString(string text, global::Eto.Drawing.Font font, float width, FormattedText formattedText)
		{
			// A FormattedText without a ForegroundBrush is rejected before anything is measured.
			if (formattedText.ForegroundBrush == null)
			{
				throw new ArgumentNullException("ForegroundBrush");
			}
			// Text, font and maximum width are written into the caller's FormattedText, so it
			// keeps these values after the call. The width limit lets measured text wrap.
			formattedText.Text = text;
			formattedText.Font = font;
			formattedText.MaximumWidth = width;
			return formattedText.Measure();
		}

		public void DrawString(string text, global::Eto.Drawing.Font font, global::Eto.Drawing.Brush brush, RectangleF rectangle, FormattedText formattedText)
		{
			// Font and brush come from the arguments. Only wrap mode, alignment and trimming are
			// taken from formattedText.
			graphics.DrawText(font, brush, rectangle, text, formattedText.Wrap, formattedText.Alignment, formattedText.Trimming);
		}

		public void DrawString(string text, global::Eto.Drawing.Font font, Brush brush, float x, float y)
		{
			graphics.DrawText(font, brush, x, y, text);
		}

		public void DrawLine(Pen pen, PointF start, PointF end)
		{
			graphics.DrawLine(pen, start, end);
		}

		public void DrawRectangle(global::Eto.Drawing.Pen pen, RectangleF rectangle)
		{
			graphics.DrawRectangle(pen, rectangle);
		}

		public void DrawEllipse(global::Eto.Drawing.Pen pen, RectangleF rectangle)
		{
			graphics.DrawEllipse(pen, rectangle);
		}

		public void DrawPath(Pen pen, IGraphicsPath path)
		{
			graphics.DrawPath(pen, path);
		}

		public void DrawAndFillPath(GraphicsPath path, Color pathColor, Color fillColor, float pathWidth)
		{
			using (SolidBrush fillBrush = new SolidBrush(fillColor))
			{
				using (Pen borderPen = new Pen(pathColor, pathWidth))
				{
					// The fill is painted before the outline so the border stays on top. A new
					// brush and pen are created and disposed on every call.
					graphics.FillPath(fillBrush, path);
					graphics.DrawPath(borderPen, path);
				}
			}
		}

		public void DrawPolygon(Pen pen, PointF[] points)
		{
			graphics.DrawPolygon(pen, points);
		}

		public void DrawImage(Image image, RectangleF rectangle)
		{
			graphics.DrawImage(image, rectangle);
		}

		public void FillRectangle(Brush brush, RectangleF rectangle)
		{
			graphics.FillRectangle(brush, rectangle);
		}

		public void FillEllipse(Brush brush, RectangleF rectangle)
		{
			graphics.FillEllipse(brush, rectangle);
		}

		public void FillPolygon(Brush brush, PointF[] points)
		{
			graphics.FillPolygon(brush, points);
		}

		public void Dispose()
		{
			graphics.Dispose();
			// IsDisposed is set only after the wrapped object has been disposed.
			IsDisposed = true;
		}
	}
}
