/*
 * Immutable integer 2D point that converts implicitly to and from System.Drawing and Eto.Drawing
 * points, widens implicitly to float points, and supports offset arithmetic with other locations,
 * sizes and dimensions.
 */
namespace Zenranix.Modeler.Common;

using Eto.Drawing;

/// <summary>
///     Represents the coordinates of a 2-tuple.
/// </summary>
public readonly struct Location
{
    /// <summary>
    /// Builds a fresh (0, 0) on each access, equal to default(Location).
    /// </summary>
    public static Location Empty => new(0, 0);

    public int X { get; }
    public int Y { get; }

    public Location(int x, int y)
    {
        X = x;
        Y = y;
    }
    public static implicit operator Location(System.Drawing.Point point)
        => new(point.X, point.Y);
    public static implicit operator Location(Eto.Drawing.Point point)
        => new(point.X, point.Y);
    public static implicit operator Eto.Drawing.Point(Location location)
        => new(location.X, location.Y);
    public static implicit operator System.Drawing.Point(Location location)
        => new(location.X, location.Y);
    public static implicit operator System.Drawing.PointF(Location location)
        => new(location.X, location.Y);
    public static implicit operator Eto.Drawing.PointF(Location location)
        => new(location.X, location.Y);
    /// <summary>
    /// PointF here is the Eto type; the conversion is explicit because the int casts truncate
    /// toward zero, so (2.7, -1.9) becomes (2, -1).
    /// </summary>
    public static explicit operator Location(PointF point)
        => new((int)point.X, (int)point.Y);
    /// <summary>
    /// Adds through System.Drawing.Point's own Size addition, then converts back with the implicit
    /// operator above.
    /// </summary>
    public static Location operator +(Location location, System.Drawing.Size size)
        => (Location)((System.Drawing.Point)location + size);
    public static Location operator +(Location left, Location right)
        => new(left.X + right.X, left.Y + right.Y);
    public static Location operator -(Location left, Location right)
        => new(left.X - right.X, left.Y - right.Y);
    /// <summary>
    /// Width shifts X and Height shifts Y, so (1, 2) plus a 3x4 size gives (4, 6).
    /// </summary>
    public static Location operator +(Location location, Dimensions dimensions)
        => new(location.X + dimensions.Width, location.Y + dimensions.Height);

    public override string ToString()
        => $"({X}, {Y})";
}
