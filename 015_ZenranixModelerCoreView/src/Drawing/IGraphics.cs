/*
 * Wraps drawing on an Eto surface in a disposable interface, so drawing code works against
 * IGraphics and not against Eto's Graphics directly. IGraphicsFactory makes an instance in three
 * ways: around an existing Eto graphics object, for a tabbed editor, or from a bitmap to draw
 * into.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Drawing
{
	public interface IGraphics : IDisposable
	{
		/// <summary>
		/// Lets a caller check whether the instance has been disposed before drawing with it.
		/// </summary>
		bool IsDisposed { get; }

		void DrawImage(Image image, RectangleF rectangle);
		void DrawString(string text, Font font, Brush brush, RectangleF rectangle, [NotNull] FormattedText formattedText);
		void DrawString(string text, Font font, Brush brush, float x, float y);
		void DrawLine(Pen pen, PointF start, PointF end);
		void DrawRectangle(Pen pen, RectangleF rectangle);
		void DrawEllipse(Pen pen, RectangleF rectangle);
		void DrawPath(Pen pen, IGraphicsPath path);
		/// <summary>
		/// Unlike the other draw and fill calls, this one takes raw colors and a pen width, not a
		/// Pen or Brush, and takes Eto's concrete GraphicsPath, not IGraphicsPath.
		/// </summary>
		void DrawAndFillPath(GraphicsPath path, Color fillColor, Color pathColor, float penWidth);
		void DrawPolygon(Pen pen, PointF[] points);
		SizeF MeasureString(string text, Font font);
		/// <summary>
		/// The formatted text argument is marked NotNull here and in the rectangle DrawString
		/// overload, so callers must always pass one.
		/// </summary>
		SizeF MeasureString(string text, Font font, float width, [NotNull] FormattedText formattedText);
		void FillEllipse(Brush brush, RectangleF rectangle);
		void FillRectangle(Brush brush, RectangleF rectangle);
		void FillPolygon(Brush brush, PointF[] points);
	}

	public interface IGraphicsFactory
	{
		IGraphics Create(global::Eto.Drawing.Graphics graphics);
		IGraphics Create(ITabbedEditor control);
		IGraphics FromImage(Bitmap bitmap);
	}
}
