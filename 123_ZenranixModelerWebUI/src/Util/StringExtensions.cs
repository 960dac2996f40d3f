/*
 * String helpers for generated text: conditional pluralizing, quoting, adding or stripping a
 * prefix or suffix, falling back from empty values, space padding and short random identifiers.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class StringExtensions
    {
        public static string PluralizeIf(this string str, bool condition)
        {
            if (!condition)
            {
                return str;
            }

            return StringUtil.Pluralize(str);
        }

        public static string Quote(this string str)
        {
            return "'" + str + "'";
        }

        public static string EnsureStartsWith(this string str, string prefix)
        {
            if (str.StartsWith(prefix))
            {
                return str;
            }

            return prefix + str;
        }

        public static string RemovePrefix(this string str, string prefix)
        {
            if (!str.StartsWith(prefix))
            {
                return str;
            }

            return str.Substring(prefix.Length);
        }

        /// <summary>
        /// Strips one trailing occurrence only when it is present, so "FooPage" with suffix "Page"
        /// gives "Foo", and other strings come back unchanged.
        /// </summary>
        public static string RemoveSuffix(this string str, string suffix)
        {
            if (!str.EndsWith(suffix))
            {
                return str;
            }

            return str.Substring(0, str.Length - suffix.Length);
        }

        [CanBeNull]
        public static string DefaultIfEmpty([CanBeNull] this string str, string defaultValue = null)
        {
            // Both null and "" fall through to defaultValue, which is itself null when it is not
            // given.
            if (!String.IsNullOrEmpty(str))
            {
                return str;
            }

            return defaultValue;
        }

        public static string Spaces(int number)
        {
            // A negative number makes Enumerable.Repeat throw ArgumentOutOfRangeException, and
            // zero yields an empty sequence.
            return Enumerable.Repeat(" ", number).Separated("");
        }

        public static string CreateShortIdentifier()
        {
            // The 16 GUID bytes encode to 24 Base64 characters ending in "==", so stripping the
            // padding leaves 22, which may still contain '+' and '/'.
            return Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "");
        }
    }
}
