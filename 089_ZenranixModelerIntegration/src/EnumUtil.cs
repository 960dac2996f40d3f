using System;
using System.Collections.Generic;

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

        // The Utility part's helpers, for the callers in this namespace that reach them through this class's name.
        public static string GetCaption<TEnum>(TEnum enumValue) => Zenranix.Modeler.Utility.EnumUtil.GetCaption(enumValue);

        public static IEnumerable<string> GetCaptions<TEnum>() => Zenranix.Modeler.Utility.EnumUtil.GetCaptions<TEnum>();

        public static List<TEnum> GetValues<TEnum>() => Zenranix.Modeler.Utility.EnumUtil.GetValues<TEnum>();
    }
}
