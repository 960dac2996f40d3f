/*
 * Models an axis-aligned integer rectangle by its top-left corner and size, and derives its edges,
 * corners and centre from those four values. Union and Intersect take the extreme edges of any
 * number of rectangles and rebuild the result through FromTrbl, which turns a non-positive size
 * into Empty.
 */
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows;

public record Bounds(int X, int Y, int Width, int Height)
{
    public static readonly Bounds Empty = new(0,0,0,0);

    /// <summary>
    /// Halving uses integer division, so an odd size leans right or down: a middle X of 10 with
    /// width 5 gives X 8 and Right 13, and Middle maps back to 10.
    /// </summary>
    public Bounds(Location middlePoint, Dimensions dimensions)
        : this(
            middlePoint.X - dimensions.Width / 2, 
            middlePoint.Y - dimensions.Height / 2, 
            dimensions.Width, 
            dimensions.Height)
    {
    }

    public int Top => Y;
    public int Left => X;
    public int Bottom => Top + Height;
    public int Right => Left + Width;
    
    public Location TopLeft => new(Left, Top);
    public Location TopRight => new(Right, Top);
    public Location BottomLeft => new(Left, Bottom);
    public Location BottomRight => new(Right, Bottom);
    
    public Location Middle => new(X + Width / 2, Y + Height / 2);
    public Dimensions Size => new(Width, Height);
    
    /// <summary>
    /// Both edges count as inside.
    /// </summary>
    public bool Contains(Location location) => 
        Left <= location.X && location.X <= Right &&
        Top <= location.Y && location.Y <= Bottom;

    /// <summary>
    /// The comparisons are strict, so rectangles that only share an edge do not intersect.
    /// </summary>
    public bool IntersectsWith(Bounds other) =>
        other.Left < Right &&
        Left < other.Right &&
        other.Top < Bottom &&
        Top < other.Bottom;

    public Bounds Inflate(Dimensions dimensions) => Inflate(dimensions.Width, dimensions.Height);

    /// <summary>
    /// Each side moves out by the given amount, so the size grows by twice that amount; negative
    /// values shrink it.
    /// </summary>
    public Bounds Inflate(int width, int height)
    {
        return new Bounds(
            X - width,
            Y - height,
            Width + 2 * width,
            Height + 2 * height);
    }

    public Bounds Union(Bounds other) => Union(this, other);
    public Bounds Intersect(Bounds other) => Intersect(this, other);

    public static Bounds FromTrbl(int top, int right, int bottom, int left)
    {
        var width = right - left;
        var height = bottom - top;
        // A zero-size result, such as the intersection of two boxes that only touch, becomes
        // Empty.
        if (width <= 0 || height <= 0)
            return Empty;

        return new Bounds(left, top, width, height);
    }

    /// <summary>
    /// Min and Max throw on an empty array.
    /// </summary>
    public static Bounds Union(params Bounds[] bounds)
    {
        var top = bounds.Min(b => b.Top); 
        var left = bounds.Min(b => b.Left); 
        var bottom = bounds.Max(b => b.Bottom); 
        var right = bounds.Max(b => b.Right);
        
        return FromTrbl(top, right, bottom, left);
    }
    
    public static Bounds Intersect(params Bounds[] bounds)
    {
        var top = bounds.Max(b => b.Top); 
        var left = bounds.Max(b => b.Left); 
        var bottom = bounds.Min(b => b.Bottom); 
        var right = bounds.Min(b => b.Right);
        
        return FromTrbl(top, right, bottom, left);
    }
}
