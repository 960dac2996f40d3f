using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Distances in pixels, for hit tests on drawn lines.
    /// </summary>
    public static class Distance
    {
        public static float ToPoint(Point a, Point b)
        {
            var dx = (double)a.X - b.X;
            var dy = (double)a.Y - b.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// The distance from the point to the nearest point of the line segment from start to end
        /// (to the start itself when both ends are the same point).
        /// </summary>
        public static float ToLine(Point point, Point start, Point end)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y;
            var lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0)
            {
                return ToPoint(point, start);
            }

            var t = Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared));
            double nearestX = start.X + t * dx, nearestY = start.Y + t * dy;
            return (float)Math.Sqrt((point.X - nearestX) * (point.X - nearestX) + (point.Y - nearestY) * (point.Y - nearestY));
        }
    }
}
