namespace Zenranix.Modeler.Utility
{
    public static class IntUtil
    {
        /// <summary>
        /// The value, moved into [min, max] when it lies outside.
        /// </summary>
        public static int LimitToRange(int value, int min, int max)
        {
            return MathUtil.Bounded(min, max, value);
        }
    }
}
