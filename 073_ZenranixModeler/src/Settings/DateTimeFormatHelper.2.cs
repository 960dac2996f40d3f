/*
 * Converts date patterns written with the letters in TOKENS (with single-quoted literal text) into
 * .NET custom DateTime format strings, and renders examples from them. GetDateExample first
 * rejects unquoted letters outside TOKENS. ParseCustomPattern then splits the pattern into quoted
 * and unquoted parts, and ConvertDateFormatElement turns each part into .NET syntax token by
 * token. The result is applied to one fixed example date in the language's culture. Several tokens
 * are replaced by numbers computed from that date, so the produced format string only fits the
 * date it was built for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    ///     This class provides methods to convert language model date format pattern strings to and from
    ///     .NET CultureInfo.DateTimeFormat.ShortDatePattern pattern strings.
    /// </summary>
    public abstract class DateTimeFormatHelper
    {
        // This regex matches quoted literal text, which may be left unterminated at the end of the pattern
        private static readonly Regex CUSTOM_PATTERN_REGEX = new Regex("'[^']*?(?:'|$)", RegexOptions.Compiled);

        /// <summary>
        /// Every letter a client pattern may use; unquoted letters outside this set are reported as
        /// illegal, while non-letters pass through as literal text.
        /// </summary>
        private const string TOKENS = "GyYMwdDahHkKmsSEzZ";

        /// <summary>
        /// Group 1 captures a run of one repeated token letter, group 2 a run of characters that
        /// are not token letters; so "ddMM, " yields "dd", "MM" and ", " as three separate matches.
        /// </summary>
        private static readonly Regex CUSTOM_PATTERN_TOKEN_REGEX = new Regex("(" + TOKENS.ToCharArray().Select(c => $"{c}+").Separated("|") + ")|([^" + TOKENS + "]+)",
            RegexOptions.Compiled);

        /// <summary>
        /// Monday 23 April 2018, 13:37:56.809, day 113 of the year; the fixed examples in
        /// EditCustomDateFormatForm show values for this same instant.
        /// </summary>
        private static readonly DateTime EXAMPLE_DATE_TIME = new DateTime(2018, 4, 23, 13, 37, 56, 809);

        public static string GetDateExample(string clientPattern, Language language, bool allowEmpty = false)
        {
            // Unquoted letters outside TOKENS are rejected before conversion, so the later
            // escaping of unquoted text never has to deal with letters.
            var illegalChars = GetIllegalDateFormatCharacters(clientPattern);
            if (illegalChars.Any())
                return "(invalid pattern: " + illegalChars.Select(c => c.ToString()).CommaSeparated() + ")";

            // Language codes use an underscore ("en_US") whereas IETF tags use a hyphen ("en-US").
            CultureInfo cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-'));
            string format = GetCSharpDatePattern(EXAMPLE_DATE_TIME, clientPattern, cultureInfo);
            // An empty client pattern parses into no parts and converts to ""; allowEmpty decides
            // whether that means "no custom format" or an error.
            if (format == "")
            {
                if (allowEmpty)
                    return "";
                return "(invalid pattern)";
            }
            // Any exception from .NET formatting is reported as an invalid pattern instead of
            // propagating.
            try
            {
                return EXAMPLE_DATE_TIME.ToString(format, cultureInfo);
            }
            catch
            {
                return "(invalid pattern)";
            }
        }

        /// <summary>
        /// Example for the culture's own short pattern, used when no custom pattern is set.
        /// </summary>
        public static string GetDefaultDateExample(DefaultDateFormatType dateFormatType, Language language)
        {
            string pattern = GetDefaultCSharpPattern(dateFormatType, language);
            CultureInfo cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-'));
            return EXAMPLE_DATE_TIME.ToString(pattern, cultureInfo);
        }

        private static string GetDefaultCSharpPattern(DefaultDateFormatType dateFormatType, Language language)
        {
            DateTimeFormatInfo dateTimeFormat = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-')).DateTimeFormat;
            // DateTime joins the short date and short time patterns with a space; any other enum
            // value throws.
            switch (dateFormatType)
            {
                case DefaultDateFormatType.Date:
                    return dateTimeFormat.ShortDatePattern;
                case DefaultDateFormatType.Time:
                    return dateTimeFormat.ShortTimePattern;
                case DefaultDateFormatType.DateTime:
                    return dateTimeFormat.ShortDatePattern + " " + dateTimeFormat.ShortTimePattern;
                default:
                    throw new System.NotImplementedException(dateFormatType.ToString());
            }
        }

        public static ISet<char> GetIllegalDateFormatCharacters(string dateFormat)
        {
            // Quoted parts are skipped, so literal text may contain any letter; the rest is
            // checked character by character into a set, so "dd bb" reports b once.
            return ParseCustomPattern(dateFormat).Where(s => !s.StartsWith("'"))
                .Separated("")
                .Where(c => !IsValidCustomDateFormatCharacter(c))
                .ToSet();
        }

        private static bool IsValidCustomDateFormatCharacter(char c)
        {
            // Client only supports letters for date format elements
            return !char.IsLetter(c) || TOKENS.Contains(c);
        }

        private static string GetCSharpDatePattern(DateTime dateTime, string clientPattern, CultureInfo cultureInfo)
        {
            // Each part is converted on its own and the results are concatenated: for "d 'of'
            // MMMM" the parts "d ", "'of'" and " MMMM" become "d ", of wrapped in double quotes,
            // and " MMMM".
            var cSharpPattern = ParseCustomPattern(clientPattern).Select(e => ConvertDateFormatElement(e, dateTime, cultureInfo)).Separated("");

            // Treat a single C# pattern character as a custom format specifier (backwards compatibility!)
            if (cSharpPattern.Length == 1)
                return "%" + cSharpPattern;
            return cSharpPattern;
        }

        private static string ConvertDateFormatElement(string element, DateTime dateTime, CultureInfo cultureInfo)
        {
            // Quoted part: two quotes with nothing between become an escaped single quote,
            // anything else becomes a double-quoted .NET literal with its content escaped; an
            // unterminated 'abc at the end is handled like 'abc'.
            if (element.StartsWith("'"))
            {
                string tokenStripped = element.Replace("'", "");
                return tokenStripped == "" ? "\\'" : "\"" + EscapeCSharpPattern(tokenStripped) + "\"";
            }

            // Unquoted part: token runs are translated, and the text between them is copied with
            // .NET-special characters escaped.
            var res = "";
            foreach (Match match in CUSTOM_PATTERN_TOKEN_REGEX.Matches(element))
                res += match.Groups[1].Success ? ConvertDateFormatToken(match.Groups[1].Value, dateTime, cultureInfo) : EscapeCSharpPattern(match.Groups[2].Value);

            return res;
        }

        /// <summary>
        /// Backslash is doubled first so the backslashes added for the other characters are not
        /// doubled again; / and : are escaped because .NET would otherwise swap in the culture's
        /// date and time separators.
        /// </summary>
        private static string EscapeCSharpPattern(string s) => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("%", "\\%").Replace("/", "\\/").Replace(":", "\\:");

        private static string ConvertDateFormatToken(string token, DateTime dateTime, CultureInfo cultureInfo)
        {
            var dateTimeFormat = cultureInfo.DateTimeFormat;
            int n = token.Length;
            // Tokens with no direct .NET counterpart (w, D, k, K, short E) are replaced by the
            // value computed from dateTime, so those numbers end up as fixed literal digits in the
            // format.
            switch (token[0])
            {
                case 'G':
                    return "g";
                case 'y':
                case 'Y':
                    // The empty literal '' ends the year specifier, so "yyY" becomes "yy''yyyy''"
                    // rather than "yyyyyy", which .NET would read as one six-digit year; any
                    // length other than 2 gives four digits, for y and Y alike.
                    return (n == 2 ? "yy" : "yyyy") + "''";
                case 'M':
                    return token;
                case 'w':
                    // Week number follows the culture's calendar week rule and first day of week;
                    // padding is capped at two digits, so "www" turns week 7 into "07".
                    var weekOfYear = cultureInfo.Calendar.GetWeekOfYear(dateTime, dateTimeFormat.CalendarWeekRule, dateTimeFormat.FirstDayOfWeek);
                    return weekOfYear.ToString().PadLeft(System.Math.Min(n, 2), '0');
                case 'D':
                    var dayOfYear = dateTime.DayOfYear.ToString();
                    // Padding is capped at three digits: day 113 gives "113" for D, DD and DDD
                    // alike, while day 5 gives "5", "05" and "005".
                    return dayOfYear.PadLeft(System.Math.Min(n, 3), '0');
                case 'd':
                    // .NET reads ddd and dddd as day names, so longer runs are cut to the
                    // two-digit day of month; d and dd pass through unchanged.
                    return n > 2 ? "dd" : token;
                case 'a':
                    return "tt";
                case 'h':
                    return token;
                case 'H':
                    return token;
                case 'k':
                    // Hour 1-24: midnight becomes 24, other hours are kept, so 13 stays "13".
                    var hour = (dateTime.Hour == 0 ? 24 : dateTime.Hour).ToString();
                    return hour.PadLeft(System.Math.Min(n, 2), '0');
                case 'K':
                    // Hour 0-11: 13 % 12 gives 1, while noon and midnight give 0.
                    var hour12 = (dateTime.Hour % 12).ToString();
                    return hour12.PadLeft(System.Math.Min(n, 2), '0');
                case 'm':
                    return token;
                case 's':
                    return token;
                case 'S':
                    var pattern = new string('f', System.Math.Min(n, 3));
                    // At most three f's are used; further S's add quoted zeros, so "SSSSS" becomes
                    // fff"00" and shows 80900 for 809 ms.
                    return pattern.Length >= n ? pattern : pattern + '"' + new string('0', n - pattern.Length) + '"';
                case 'E':
                    // Three or more E's map to as many d's, which .NET shows as the day name (ddd
                    // Mon, dddd Monday); one or two E's give the DayOfWeek number, where Sunday is
                    // 0, so Monday gives "1" or "01".
                    if (n > 2)
                        return new string('d', n);
                    var dayOfWeek = ((int)dateTime.DayOfWeek).ToString();
                    return dayOfWeek.PadLeft(n, '0');
                case 'z':
                    // Note: C# doesn't have enough flexibility for this format - there's no way to represent the short versions of each timezone name (EST/EDT/etc.)
                    string daylightName = System.TimeZone.CurrentTimeZone.DaylightName;
                    // Uses the local machine's time zone rather than one tied to dateTime, and
                    // takes the daylight name whenever it is non-empty, whether or not the date
                    // falls in daylight time.
                    string value = daylightName != "" ? daylightName : System.TimeZone.CurrentTimeZone.StandardName;
                    return "\"" + value + "\"";
                case 'Z':
                    // Z, ZZ and ZZZ give the signed offset with a colon (+01:00); four or more add
                    // a literal GMT in front.
                    if (n < 4)
                        return "zzz";
                    return "\"GMT\"zzz"; //no support for UAS style timezone in long format, let user add timezone in a literal string to custom format
            }
            return "\"" + token + "\"";
        }

        public static List<string> ParseCustomPattern(string customPattern)
        {
            // Splits the pattern into unquoted runs and quoted segments, in order, so joining the
            // parts gives back the input; an empty input gives an empty list.
            var parts = new List<string>();

            var prevElementEnd = 0;
            foreach (Match match in CUSTOM_PATTERN_REGEX.Matches(customPattern))
            {
                // Unquoted text before this quoted match; when two quoted segments are adjacent it
                // is empty and not added.
                var textBetweenMatches = customPattern.Substring(prevElementEnd, match.Index - prevElementEnd);
                if (textBetweenMatches.Length > 0)
                    parts.Add(textBetweenMatches);
                parts.Add(match.Value);
                prevElementEnd = match.Index + match.Length;
            }

            // Unquoted text after the last quoted segment, or the whole pattern when it contains
            // no quote.
            if (prevElementEnd < customPattern.Length)
                parts.Add(customPattern.Substring(prevElementEnd));

            return parts;
        }
    }
}
