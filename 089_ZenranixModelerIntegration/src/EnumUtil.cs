using System;

namespace Zenranix.Modeler.Integration
{
    public static class EnumUtil
    {
        /// <summary>
        /// Matching is case-sensitive. Throws ArgumentException when value names no member of T, or
        /// when T is not an enum.
        /// </summary>
        public static T Parse<T>(string value)
        {
            return (T) Enum.Parse(typeof (T), value);
        }
    }
}
