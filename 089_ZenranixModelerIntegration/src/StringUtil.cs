/*
 * String and StringBuilder extensions for display text, path escaping and brace wrapping, plus
 * pass-throughs to the Utility namespace's StringUtil. The display helpers cut text to a length or
 * to its first line, map null or blank values to empty or null, and prepare label text. PathEncode
 * and PathDecode escape and restore four characters and are inverse to each other.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class StringUtil
    {
        /// <summary>
        /// Returns the same builder so calls can be chained; a count of zero or less appends
        /// nothing.
        /// </summary>
        public static StringBuilder AppendTabs(this StringBuilder stringBuilder, int count = 1)
        {
            for (var i = 0; i < count; i++)
            {
                stringBuilder.Append("\t");
            }
            return stringBuilder;
        }

        public static string ShortenWithDots(this string text, int maxLength)
        {
            if(string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Only text shorter than maxLength is returned whole. Otherwise the first maxLength -
            // 1 characters are kept and "..." is added: with maxLength 5, "abcdefg" becomes
            // "abcd...", and a five-character text is shortened too.
            if (text.Length < maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength - 1) + "...";
        }

        public static string ToSingleLine(this string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;

            // Finds the first line break in any of the forms CRLF, LF or CR.
            var match = Regex.Match(text, @"\r?\n|\r");

            if (!match.Success) return text;

            // Everything from the first break onward becomes " [...]": "first\nsecond" gives
            // "first [...]".
            return text.Substring(0, match.Index) + " [...]";
        }

        public static string ToStringOrEmpty(this object obj)
        {
            return obj?.ToString() ?? string.Empty;
        }

        public static string ToUpperString(this object obj)
        {
            return obj.ToStringOrEmpty().ToUpperInvariant();
        }

        public static string NullWhenEmpty(this string text)
        {
            // Whitespace-only text counts as empty as well, so "  " becomes null; other text is
            // returned unchanged and untrimmed.
            return string.IsNullOrWhiteSpace(text) ? null : text;
        }

        public static string LabelText(this string text)
        {
            // Newlines become spaces and each '&' is doubled: "A & B" becomes "A && B".
            return string.IsNullOrEmpty(text) ? text : text.Replace("\n", " ").Replace("&", "&&");
        }

        /// <returns>A list containing string before and after last position of <paramref name="split"/>, or containing the whole string if the character could not be found.</returns>
        public static List<string> SplitLast(this string text, char split)
        {
            // Splits at the last occurrence only: "a.b.c" split at '.' gives "a.b" and "c".
            int index = text.LastIndexOf(split);
            if (index != -1)
            {
                return new List<string> { text.Substring(0, index), text.Substring(index + 1) };
            }

            return new List<string> { text };
        }

        public static string PathEncode(this string text)
        {
            // '%' is escaped first, so the '%' signs added by the later replacements are not
            // escaped again.
            return string.IsNullOrEmpty(text) ? text : text.Replace("%", "%25")
                                                           .Replace("|", "%7C")
                                                           .Replace(":", "%3A")
                                                           .Replace("^", "%5E");
        }

        public static string PathDecode(this string text)
        {
            // "%25" is decoded last, so "%257C" returns to "%7C" instead of becoming "|".
            return string.IsNullOrEmpty(text) ? text : text.Replace("%7C", "|")
                                                           .Replace("%3A", ":")
                                                           .Replace("%5E", "^")
                                                           .Replace("%25", "%");
        }

        public static string WithBraces(this string text)
        {
            return "{" + text + "}";
        }

        public static string WithoutBraces(this string text)
        {
            // Relies on RemovePrefix and RemoveSuffix to take off the braces that WithBraces adds.
            return text.RemovePrefix("{").RemoveSuffix("}");
        }

        // The Utility part's helpers, for the callers in this namespace that reach them through this class's name.
        public static string GetUniqueNameIgnoreCase(this string suggestedName, IEnumerable<string> scopeNames) => Zenranix.Modeler.Utility.StringUtil.GetUniqueNameIgnoreCase(suggestedName, scopeNames);

        public static string GetUniqueName(string suggestedName, IEnumerable<string> scopeNames) => Zenranix.Modeler.Utility.StringUtil.GetUniqueName(suggestedName, scopeNames);

        public static string DeCamelCase(string text, bool firstCharToLower = false) => Zenranix.Modeler.Utility.StringUtil.DeCamelCase(text, firstCharToLower);

        public static string TitleCase(string text, params string[] exceptions) => Zenranix.Modeler.Utility.StringUtil.TitleCase(text, exceptions);

        public static string StripTrailing(string text, string suffix) => Zenranix.Modeler.Utility.StringUtil.StripTrailing(text, suffix);

        public static string Plural(string name) => Zenranix.Modeler.Utility.StringUtil.Plural(name);

        public static string Pluralize(string text) => Zenranix.Modeler.Utility.StringUtil.Pluralize(text);

        public static bool EqualsIgnoreCase(string a, string b) => Zenranix.Modeler.Utility.StringUtil.EqualsIgnoreCase(a, b);

        public static string UpperCaseFirst(string text) => Zenranix.Modeler.Utility.StringUtil.UpperCaseFirst(text);

        public static string LowerCaseFirst(string text) => Zenranix.Modeler.Utility.StringUtil.LowerCaseFirst(text);

        public static string EnsureEndsWith(string text, string postfix) => Zenranix.Modeler.Utility.StringUtil.EnsureEndsWith(text, postfix);
    }
}
