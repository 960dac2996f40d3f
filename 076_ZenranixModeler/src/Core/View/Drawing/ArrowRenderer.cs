/*
 * Draws a straight line with an open arrowhead at its end point and computes the box enclosing
 * that head. The two barbs are placed from the line direction, a fixed 15-pixel head width and a
 * configurable opening angle.
 */
using System;
using System.Linq;
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.Drawing;

public class ArrowRenderer
{
    private readonly int ARROW_HEAD_WIDTH = 15;
    
    /// <summary>
    /// Full opening angle of the head in radians; 0.5 is about 29 degrees.
    /// </summary>
    private float Theta { get; set; } = 0.5f;

    public void SetThetaInDegrees(float degrees)
    {
        // Clamped to 1 through 179 degrees, since 0 or 180 would make the tangent of half the
        // angle zero or infinite.
        if (degrees <= 0)
            degrees = 1;
        if (degrees >= 180)
            degrees = 179;
        Theta = 0.017453292f * degrees;
    }

    private PointF[] GetArrowHeadPoints(PointF p1, PointF p2)
    {
        var arrowHeadPoints = new PointF[3];
        arrowHeadPoints[0] = p2;
        var direction = new Zenranix.Modeler.Utility.Vector(p2.X - p1.X, p2.Y - p1.Y);
        var normal = new Zenranix.Modeler.Utility.Vector(-direction[1], direction[0]);
        var length = direction.Length;
        var sideFactor = 0.0f;
        var backFactor = 0.0f;

        // For a zero-length line both factors stay 0, so all three points coincide at p2.
        if (length > 0.0f)
        {
            // The factors scale the direction vector to absolute lengths. For a line of length 100
            // and a 60 degree head, sideFactor 0.075 puts each barb 7.5 pixels to the side.
            // backFactor 15/(2·tan 30°·100) ≈ 0.13 puts the base about 13 pixels back from p2.
            sideFactor = ARROW_HEAD_WIDTH / (2f * length);
            backFactor = ARROW_HEAD_WIDTH / (2f * (float) Math.Tan(Theta / 2f) * length);
        }

        var basePoint = new PointF(arrowHeadPoints[0].X - backFactor * direction[0], arrowHeadPoints[0].Y - backFactor * direction[1]);
        arrowHeadPoints[1] = new PointF(basePoint.X + sideFactor * normal[0], basePoint.Y + sideFactor * normal[1]);
        arrowHeadPoints[2] = new PointF(basePoint.X - sideFactor * normal[0], basePoint.Y - sideFactor * normal[1]);
        return arrowHeadPoints;
    }

    public RectangleF CalculateBoundingBox(PointF p1, PointF p2)
    {
        var arrowHeadPoints = GetArrowHeadPoints(p1, p2);
        var maximumX = arrowHeadPoints.Max(p => p.X);
        var maximumY = arrowHeadPoints.Max(p => p.Y);
        var minimumX = arrowHeadPoints.Min(p => p.X);
        var minimumY = arrowHeadPoints.Min(p => p.Y);
        return new RectangleF(new PointF(minimumX, minimumY), new PointF(maximumX, maximumY));
    }

    public void DrawArrow(IGraphics g, PointF p1, PointF p2, Pen pen, Pen arrowHeadPen)
    {
        var pointFArray = GetArrowHeadPoints(p1, p2);
        g.DrawLine(pen, p1, p2);
        g.DrawLine(arrowHeadPen, pointFArray[0], pointFArray[1]);
        g.DrawLine(arrowHeadPen, pointFArray[0], pointFArray[2]);
    }
}
