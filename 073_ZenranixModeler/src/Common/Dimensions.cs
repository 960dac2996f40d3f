/*
 * An integer width and height pair with get-only properties; Empty builds a new zero-by-zero value
 * on each access.
 */
namespace Zenranix.Modeler.Common
{
    public struct Dimensions
    {
        public static Dimensions Empty => new Dimensions(0, 0);

        public int Width { get; }
        public int Height { get; }

        public Dimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
