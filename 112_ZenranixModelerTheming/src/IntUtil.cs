namespace Zenranix.Modeler.Utility
{
    public static class IntUtil
    {
        /// <summary>
        /// The value, raised to min or lowered to max when it lies outside them.
        /// </summary>
        public static int LimitToRange(int value, int min, int max)
        {
            if (value < min)
                return min;
            return value > max ? max : value;
        }
    }
}
