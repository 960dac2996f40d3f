/*
 * Wraps an Eto graphics object behind the drawing interface, turning on antialiasing at
 * construction. Each drawing, filling, measuring and transform call is forwarded straight through.
 * The factory creates these wrappers either around an existing Eto graphics or around a new
 * graphics over a bitmap, for drawing off screen. Disposing a wrapper disposes the Eto graphics it
 * holds and marks the wrapper as disposed.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Drawing;

internal class Graphics : IGraphics
{
    private readonly global::Eto.Drawing.Graphics graphics;

    internal Graphics([NotNull] global::Eto.Drawing.Graphics graphics) 
    {
        // A null target fails here rather than at the first drawing call.
        this.graphics = graphics ?? throw new ArgumentNullException(nameof(graphics));
        this.graphics.AntiAlias = true;
    }

    public bool IsDisposed { get; private set; }

    public SizeF MeasureString(string text, Font font)
    {
        return graphics.MeasureString(font, text);
    }

    /// <summary>
    /// Reuses the caller's formatted text object and overwrites its text, font and maximum width
    /// before measuring, so the caller sees those values changed afterward. A missing foreground
    /// brush is rejected before anything is changed.
    /// </summary>
    public SizeF MeasureString(string text, Font font, float width, FormattedText formattedText)
    {
        if (formattedText.ForegroundBrush == null)
            throw new ArgumentNullException(nameof(formattedText.ForegroundBrush));

        formattedText.Text = text;
        formattedText.Font = font;
        formattedText.MaximumWidth = width;
        return formattedText.Measure();
    }

    public void DrawString(string text, Font font, Brush brush, RectangleF rectangle, FormattedText formattedText)
    {
        // Only the wrapping, alignment and trimming are read from the formatted text; the font and
        // brush come from the parameters.
        graphics.DrawText(font, brush, rectangle, text, formattedText.Wrap, formattedText.Alignment, formattedText.Trimming);
    }

    public void DrawString(string text, Font font, Brush brush, float x, float y)
    {
        graphics.DrawText(font, brush, x, y, text);
    }

    public void DrawLine(Pen pen, PointF start, PointF end)
    {
        graphics.DrawLine(pen, start, end);
    }

    public void DrawRectangle(Pen pen, RectangleF rectangle)
    {
        graphics.DrawRectangle(pen, rectangle);
    }

    public void DrawEllipse(Pen pen, RectangleF rectangle)
    {
        graphics.DrawEllipse(pen, rectangle);
    }

    public void DrawPath(Pen pen, IGraphicsPath path)
    {
        graphics.DrawPath(pen, path);
    }

    public void DrawAndFillPath(GraphicsPath path, Color pathColor, Color fillColor, float pathWidth)
    {
        using var brush = new SolidBrush(fillColor);
        using var pen = new Pen(pathColor, pathWidth);

        // Filling before outlining keeps the outline visible over the fill; the temporary brush
        // and pen are disposed on return.
        graphics.FillPath(brush, path);
        graphics.DrawPath(pen, path);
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

    public void TranslateTransform(PointF originOffset)
    {
        graphics.TranslateTransform(originOffset);
    }

    public void Dispose()
    {
        graphics.Dispose();
        IsDisposed = true;
    }
}

[Service]
internal class GraphicsFactory : IGraphicsFactory
{
    public IGraphics Create(global::Eto.Drawing.Graphics graphics)
    {
        return new Graphics(graphics);
    }

    public IGraphics Create(ITabbedEditor control)
    {
        // The editor argument is not used; every call makes a new 1000 by 1000 24-bit bitmap and
        // returns graphics that draw into it.
        var bitmap = new Bitmap(new Size(1000, 1000), PixelFormat.Format24bppRgb);
        return FromImage(bitmap);
    }

    public IGraphics FromImage(Bitmap bitmap)
    {
        return Create(new global::Eto.Drawing.Graphics(bitmap));
    }
}
