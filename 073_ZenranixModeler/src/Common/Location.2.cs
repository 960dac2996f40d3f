/*
 * An immutable integer point that converts to and from System.Drawing and Eto points. Conversions
 * to float points are implicit, while the conversion from Eto PointF is explicit because its cast
 * truncates toward zero.
 */
using System.Drawing;
using DrawingPoint = System.Drawing.Point;
using DrawingPointF = System.Drawing.PointF;

namespace Zenranix.Modeler.Common
{
    public readonly struct Location
    {
        /// <summary>
        /// Same value as default(Location).
        /// </summary>
        public static Location Empty => new Location(0, 0);

        public int X { get; }
        public int Y { get; }

        public Location(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator Location(DrawingPoint point)
        {
            return new Location(point.X, point.Y);
        }

        public static implicit operator Location(Eto.Drawing.Point point)
        {
            return new Location(point.X, point.Y);
        }

        public static implicit operator DrawingPoint(Location location)
        {
            return new DrawingPoint(location.X, location.Y);
        }

        public static implicit operator DrawingPointF(Location location)
        {
            return new DrawingPointF(location.X, location.Y);
        }

        public static implicit operator Eto.Drawing.Point(Location location)
        {
            return new Eto.Drawing.Point(location.X, location.Y);
        }

        public static implicit operator Eto.Drawing.PointF(Location location)
        {
            return new Eto.Drawing.PointF(location.X, location.Y);
        }

        public static explicit operator Location(Eto.Drawing.PointF point)
        {
            // Each coordinate is cast to int, which truncates toward zero, so (2.9, -1.7) becomes
            // (2, -1).
            return new Location((int)point.X, (int)point.Y);
        }

        public static Location operator +(Location location, Size size)
        {
            // Converts to a Drawing point, uses Point + Size, and converts the result back
            // implicitly; (1, 2) plus Size(3, 4) gives (4, 6).
            return (DrawingPoint)location + size;
        }

        public static Location operator +(Location left, Location right)
        {
            // Adds the two points coordinate by coordinate, so (1, 2) + (3, -5) gives (4, -3).
            return new Location(left.X + right.X, left.Y + right.Y);
        }

        public override string ToString()
        {
            return $"({X}, {Y})";
        }
    }
}
