/*
 * Immutable set of four corner radii in which no corner can be negative. Every constructor path,
 * the implicit float conversion and both operators go through the four-argument constructor, which
 * raises any negative value to 0.
 */
namespace Zenranix.Modeler.Controls.Buttons
{
    public readonly struct CornerRadiusF
    {
        private static CornerRadiusF Empty { get; } = new CornerRadiusF(0.0f);
        public float TopRight { get; }
        public float TopLeft { get; }
        public float BottomRight { get; }
        public float BottomLeft { get; }
        /// <summary>
        /// Compares against all corners at 0 using the struct's field-by-field value equality, so
        /// IsZero is true only when every corner is exactly 0.
        /// </summary>
        public bool IsZero => Equals(Empty);


        public CornerRadiusF(float radius)
            : this(radius, radius, radius, radius)
        { }

        public CornerRadiusF(float topLeftRadius, float topRightRadius, float bottomRightRadius, float bottomLeftRadius)
        {
            TopLeft = topLeftRadius < 0 ? 0 : topLeftRadius;
            BottomRight = bottomRightRadius < 0 ? 0 : bottomRightRadius;
            BottomLeft = bottomLeftRadius < 0 ? 0 : bottomLeftRadius;
            TopRight = topRightRadius < 0 ? 0 : topRightRadius;
        }

        /// <summary>
        /// Lets a plain float stand for a uniform radius; a negative float gives all corners 0.
        /// </summary>
        public static implicit operator CornerRadiusF(float radius) => new CornerRadiusF(radius);

        /// <summary>
        /// Subtraction clamps each corner separately, for example 4 minus 6 gives 0 rather than -2,
        /// so subtracting a larger radius yields a value whose IsZero is true.
        /// </summary>
        public static CornerRadiusF operator -(CornerRadiusF radius, CornerRadiusF value) =>
            new CornerRadiusF(radius.TopLeft - value.TopLeft, radius.TopRight - value.TopRight,
                radius.BottomRight - value.BottomRight, radius.BottomLeft - value.BottomLeft);

        public static CornerRadiusF operator +(CornerRadiusF radius, CornerRadiusF value) =>
            new CornerRadiusF(radius.TopLeft + value.TopLeft, radius.TopRight + value.TopRight,
                radius.BottomRight + value.BottomRight, radius.BottomLeft + value.BottomLeft);
    }
}
