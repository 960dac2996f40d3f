using System;

namespace Zenranix.Modeler.Utility
{
    public static class MathUtil
    {
        /// <summary>
        /// True when min &lt;= value &lt;= max (both ends included).
        /// </summary>
        public static bool IsWithin<T>(T min, T value, T max) where T : IComparable<T>
        {
            return min.CompareTo(value) <= 0 && value.CompareTo(max) <= 0;
        }

        /// <summary>
        /// The value, moved into [min, max] when it lies outside.
        /// </summary>
        public static T Bounded<T>(T min, T max, T value) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0) return min;
            if (value.CompareTo(max) > 0) return max;
            return value;
        }
    }
}
