/*
 * Turns a client date pattern built from the letters in TOKENS into a .NET custom format string,
 * then renders a fixed example date in a language's culture. ParseCustomPattern splits the pattern
 * into quoted and unquoted segments. GetIllegalDateFormatCharacters rejects unquoted letters
 * outside TOKENS, and GetCSharpDatePattern converts each segment through ConvertDateFormatElement
 * and ConvertDateFormatToken. Several tokens are resolved against the example date into literal
 * digits or names, so the converted format is only correct for that date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public abstract class DateTimeFormatHelper
    {
        private const string TOKENS = "GyYMwdDahHkKmsSEzZL";
        /// <summary>
        /// Matches a quoted segment, or an unclosed quote running to the end. Two quotes in a row
        /// match as an empty segment.
        /// </summary>
        private static readonly Regex CUSTOM_PATTERN_REGEX = new Regex("'[^']*?(?:'|$)", RegexOptions.Compiled);

        /// <summary>
        /// Builds alternatives like (G+|y+|...)|([^GyY...]+). Group 1 takes a run of one repeated
        /// token letter and group 2 a run of text with no token letters, so yyyyMM splits into yyyy
        /// and MM.
        /// </summary>
        private static readonly Regex CUSTOM_PATTERN_TOKEN_REGEX = new Regex(
            $"({TOKENS.ToCharArray().Select(c => $"{c}+").Separated("|")})|([^{TOKENS}]+)", RegexOptions.Compiled);
        
        private static readonly DateTime EXAMPLE_DATE_TIME = new DateTime(2018, 4, 23, 13, 37, 56, 809);


        /// <summary>
        /// Checks for illegal letters first, then converts and formats. An empty pattern converts
        /// to "" and gives "" only when allowEmpty is set. A format that .NET rejects is caught and
        /// shown as invalid.
        /// </summary>
        public static string GetDateExample(string clientPattern, Language language, bool allowEmpty = false)
        {
            var illegalChars = GetIllegalDateFormatCharacters(clientPattern);
            if (illegalChars.Any())
            {
                return "(invalid pattern: " + illegalChars.Select(c => c.ToString()).CommaSeparated() + ")";
            }

            // Language codes use underscores, while the culture lookup wants hyphens: en_US
            // becomes en-US.
            var cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-'));
            var cSharpDatePattern = GetCSharpDatePattern(EXAMPLE_DATE_TIME, clientPattern, cultureInfo);
            if (cSharpDatePattern == "")
            {
                return allowEmpty ? "" : "(invalid pattern)";
            }
            try
            {
                return EXAMPLE_DATE_TIME.ToString(cSharpDatePattern, cultureInfo);
            }
            catch (Exception)
            {
                return "(invalid pattern)";
            }
        }

        public static string GetDefaultDateExample(DefaultDateFormatType dateFormatType, Language language)
        {
            var cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-'));
            return EXAMPLE_DATE_TIME.ToString(GetDefaultCSharpPattern(dateFormatType, language), cultureInfo);
        }

        /// <summary>
        /// DateTime joins the culture's short date and short time patterns with a space. Any other
        /// enum value throws.
        /// </summary>
        private static string GetDefaultCSharpPattern(DefaultDateFormatType dateFormatType, Language language)
        {
            var cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(language.Code.Replace('_', '-'));
            var dtf = cultureInfo.DateTimeFormat;
            switch (dateFormatType)
            {
                case DefaultDateFormatType.Date: return dtf.ShortDatePattern;
                case DefaultDateFormatType.Time: return dtf.ShortTimePattern;
                case DefaultDateFormatType.DateTime: return dtf.ShortDatePattern + " " + dtf.ShortTimePattern;
                default: throw new NotImplementedException(dateFormatType.ToString());
            }
        }

        /// <summary>
        /// Quoted segments are dropped, the rest is joined, and each letter not in TOKENS is
        /// collected once. Digits, spaces and punctuation are always allowed. For "yyyy-MM-dd 'at'
        /// HH:mm" the result is empty, and for "yyyy-bb" it is {b}.
        /// </summary>
        public static ISet<char> GetIllegalDateFormatCharacters(string dateFormat)
        {
            return ParseCustomPattern(dateFormat)
                .Where(s => !s.StartsWith("'")) // ignore quote escaped texts
                .Separated("")
                .Where(c => !IsValidCustomDateFormatCharacter(c))
                .ToSet();
        }

        private static bool IsValidCustomDateFormatCharacter(char c)
        {
            return !char.IsLetter(c) || TOKENS.Contains(c);
        }

        private static string GetCSharpDatePattern(DateTime dateTime, string clientPattern, CultureInfo cultureInfo)
        {
            var result = ParseCustomPattern(clientPattern)
                .Select(e => ConvertDateFormatElement(e, dateTime, cultureInfo))
                .Separated("");
            // .NET reads a one-character format as a standard format, so a lone d becomes %d to
            // keep it custom.
            return result.Length == 1 ? "%" + result : result; // C# format strings <2
        }

        private static string ConvertDateFormatElement(string element, DateTime dateTime, CultureInfo cultureInfo)
        {
            if (element.StartsWith("'"))
            {
                // The quotes are stripped and the text is wrapped in double quotes. Two quotes in
                // a row leave nothing and become an escaped single quote.
                var text = element.Replace("'", "");
                return text == "" ? "\\'" : "\"" + EscapeCSharpPattern(text) + "\"";
            }

            var conversion = "";
            foreach (Match m in CUSTOM_PATTERN_TOKEN_REGEX.Matches(element))
            {
                conversion += m.Groups[1].Success ? ConvertDateFormatToken(m.Groups[1].Value, dateTime, cultureInfo) : EscapeCSharpPattern(m.Groups[2].Value);
            }
            return conversion;
        }

        private static string EscapeCSharpPattern(string s)
        {
            // Backslash-escapes characters that .NET custom formats would otherwise interpret. The
            // backslash is handled first so the later escapes are not doubled.
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("%", "\\%").Replace("/", "\\/").Replace(":", "\\:");
        }

        private static string ConvertDateFormatToken(string token, DateTime dateTime, CultureInfo cultureInfo)
        {
            var dtf = cultureInfo.DateTimeFormat;
            var count = token.Length;
            switch (token[0])
            {
                default:
                    return '"' + token + '"';
                case 'a':
                    return "tt";
                case 'd': // day in month 1..31
                    // Longer runs are capped at dd so they do not turn into .NET day names.
                    return count <= 2 ? token : "dd";
                case 'D': {
                        // day in year 1..365
                        var day = dateTime.DayOfYear;
                        // Written as literal digits from the example date, padded to at most
                        // three: day 5 with DDD gives 005.
                        return day.ToString().PadLeft(Math.Min(count, 3), '0');
                    }
                case 'E': {
                        // day in week Mon..Sun
                        if (count > 2)
                        {
                            return new string('d', count);
                        }
                        var dayOfWeek = (int)dateTime.DayOfWeek;
                        // Runs of one or two letters give the day number with Sunday as 0, so
                        // Monday with EE gives 01.
                        return dayOfWeek.ToString().PadLeft(count, '0');
                    }
                case 'G':
                    return "g";
                case 'k': {
                        // hour in day 1..24
                        var hour = dateTime.Hour == 0 ? 24 : dateTime.Hour;
                        return hour.ToString().PadLeft(Math.Min(count, 2), '0');
                    }
                case 'K': {
                        // hour in day 0..11
                        var hour = dateTime.Hour % 12;
                        return hour.ToString().PadLeft(Math.Min(count, 2), '0');
                    }
                case 'S': {
                        // millisecond
                        var ms = new string('f', Math.Min(count, 3));
                        if (ms.Length >= count)
                            return ms;
                        return ms + "\"" + new string('0', count - ms.Length) + "\"";
                    }
                case 'w': {
                        // week in year
                        var weekInYear = cultureInfo.Calendar.GetWeekOfYear(dateTime, dtf.CalendarWeekRule, dtf.FirstDayOfWeek);
                        return weekInYear.ToString().PadLeft(Math.Min(count, 2), '0');
                    }
                case 'Y':
                case 'y':
                    // Any length other than two gives a four-digit year, so y and yyy both become
                    // yyyy.
                    return (count == 2 ? "yy" : "yyyy") + "''"; // append yy'' to avoid year formatting overrides like standalone yy
                case 'z': {
                        // Takes the name from the machine's local zone, not from the date, and
                        // prefers the daylight name.
                        var zone = TimeZoneInfo.Local;
                        var name = zone.DaylightName;
                        return '"' + (name != "" ? name : zone.StandardName) + '"';
                    }
                case 'Z':
                    // Up to three letters give a .NET offset such as +02:00. Four or more put GMT
                    // in front.
                    return count < 4 ? "zzz" : "\"GMT\"zzz";
                case 'H':
                case 'h':
                case 'm':
                case 's':
                    return token;
                case 'M':
                    // One or two letters pass through. Three and four insert the culture's
                    // genitive month names as quoted text, and longer runs stay as M's.
                    return count < 3 ? token : (count == 3 ? '"' + dtf.AbbreviatedMonthGenitiveNames[dateTime.Month - 1] + '"' : (count == 4 ? '"' + dtf.MonthGenitiveNames[dateTime.Month - 1] + '"' : new string('M', count)));
                case 'L':
                    // For the standalone month, short runs become M's and three or four letters
                    // insert the nominative names. Longer runs are kept as L's.
                    return count < 3 ? new string('M', count) : (count == 3 ? '"' + dtf.AbbreviatedMonthNames[dateTime.Month - 1] + '"' : (count == 4 ? '"' + dtf.MonthNames[dateTime.Month - 1] + '"' : new string('L', count)));
            }
        }

        /// <summary>
        /// Returns unquoted and quoted segments in order, and joined back they give the input. "HH
        /// 'h' mm" yields "HH ", "'h'" and " mm".
        /// </summary>
        public static List<string> ParseCustomPattern(string customPattern)
        {
            var result = new List<string>();
            var pos = 0;
            foreach (Match m in CUSTOM_PATTERN_REGEX.Matches(customPattern))
            {
                var s = customPattern.Substring(pos, m.Index - pos);
                if (s.Length > 0)
                    result.Add(s);
                result.Add(m.Value);
                pos = m.Index + m.Length;
            }
            if (pos < customPattern.Length)
            {
                result.Add(customPattern.Substring(pos));
            }
            return result;
        }
    }
}
