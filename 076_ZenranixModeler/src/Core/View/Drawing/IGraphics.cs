/*
 * Drawing abstraction over Eto.Drawing types that draws and fills shapes, images, paths and text,
 * measures text and offsets the origin. It is disposable and exposes IsDisposed so a holder can
 * tell whether it has already been disposed.
 */
using System;
using Zenranix.Common;
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.Drawing
{
    public interface IGraphics : IDisposable
    {
        bool IsDisposed { get; }

        #region Drawing Helpers

        void DrawImage(Image image, RectangleF rectangle);

        /// <summary>
        /// Lays text into a rectangle using a required FormattedText; the overload below instead
        /// places text at an x and y point.
        /// </summary>
        void DrawString(string text, Font font, Brush brush, RectangleF rectangle, [NotNull] FormattedText formattedText);

        void DrawString(string text, Font font, Brush brush, float x, float y);

        void DrawLine(Pen pen, PointF start, PointF end);

        void DrawRectangle(Pen pen, RectangleF rectangle);

        void DrawEllipse(Pen pen, RectangleF rectangle);

        void DrawPath(Pen pen, IGraphicsPath path);

        /// <summary>
        /// Unlike DrawPath, this takes an Eto GraphicsPath plus fill color, outline color and pen
        /// width rather than a Pen and an IGraphicsPath.
        /// </summary>
        void DrawAndFillPath(GraphicsPath path, Color fillColor, Color pathColor, float penWidth);
        
        void DrawPolygon(Pen pen, PointF[] points);

        void FillPolygon(Brush brush, PointF[] points);

        SizeF MeasureString(string text, Font font);

        /// <summary>
        /// Width-bounded measurement with a required FormattedText, matching the rectangle-based
        /// DrawString overload.
        /// </summary>
        SizeF MeasureString(string text, Font font, float width, [NotNull] FormattedText formattedText);

        void FillEllipse(Brush brush, RectangleF rectangle);

        void FillRectangle(Brush brush, RectangleF rectangle);

        void TranslateTransform(PointF originOffset);
        #endregion
    }
}
