/*
 * Gives LocalizableString the usual string operations by applying each one to both halves, the
 * untranslated original and the localized text, and building a new pair from the results.
 * Culture-aware steps use Localizations.DefaultCulture for the original and
 * Localizations.CurrentUICulture for the localized half. Arguments that are themselves
 * LocalizableString are unwrapped to the matching half, so an original never takes in translated
 * fragments. Tests such as StartsWith and Contains succeed only when both halves match, while
 * StartsWithString checks the original alone.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Internationalization;

public static class LocalizableStringExtensions
{
    // This method mirrors string.Format
    public static LocalizableString Format(this LocalizableString localizableString, params object[] values)
    {
        // Each half is formatted separately: the original gets originals of any localizable
        // arguments, the localized half gets their localized values.
        return new LocalizableString(FormatOriginalString(localizableString.OriginalValue, values),
            values.Length == 0
                ? localizableString.LocalizedValue
                : string.Format(localizableString.LocalizedValue, values.Select(v => v is LocalizableString o ? o.LocalizedValue : v).ToArray()));
    }

    // This method mirrors string.Format
    internal static string FormatOriginalString(string originalFormatString, params object[] values)
    {
        // With no values the format string comes back as is, so braces in it are never parsed.
        // Example: "{0} of {1}" with a LocalizableString whose original is "Page" and the number 2
        // gives "Page of 2".
        return values.Length == 0
            ? originalFormatString
            : string.Format(originalFormatString, values.Select(v => v is LocalizableString o ? o.OriginalValue : v).ToArray());
    }

    // This method mirrors string.StartsWith
    public static bool StartsWithString(this LocalizableString source, string target)
    {
        // Only the original is tested, so the answer is the same whatever the UI language; the
        // comparison is culture-sensitive, like string.StartsWith(string).
        return source.OriginalValue.StartsWith(target);
    }

    //  This method mirrors string.StartsWith(string)
    public static bool StartsWith(this LocalizableString source, LocalizableString target)
    {
        // Each half is tested against the matching half of target, and a match in only one half
        // gives false; an empty target matches any source.
        return source.OriginalValue.StartsWith(target.OriginalValue) &&
               source.LocalizedValue.StartsWith(target.LocalizedValue);
    }

    //  This method mirrors string.Contains(string)
    public static bool Contains(this LocalizableString source, LocalizableString target)
    {
        // Same two-half rule as StartsWith, using string.Contains on each half.
        return source.OriginalValue.Contains(target.OriginalValue) &&
               source.LocalizedValue.Contains(target.LocalizedValue);
    }

    //  This method mirrors string.Truncate
    public static LocalizableString Truncate(this LocalizableString localizableString, int maxLength)
    {
        // Each half is cut on its own to at most maxLength characters, so the halves may end at
        // different points of the text; a negative maxLength makes Substring throw.
        return localizableString.IsEmpty
            ? localizableString
            : new LocalizableString(localizableString.OriginalValue.Substring(0, Math.Min(localizableString.OriginalValue.Length, maxLength)),
                localizableString.LocalizedValue.Substring(0, Math.Min(localizableString.LocalizedValue.Length, maxLength)));
    }

    //  This method mirrors string.Truncate and StringUtil.Ellipsify
    public static LocalizableString TruncateWithEllipsis(this LocalizableString localizableString, int maxLength)
    {
        // Whether to cut depends only on the localized length. Example with maxLength 5: localized
        // "Einstellungen" is cut to "Eins" and ellipsified, and the original, cut to at most 4
        // characters, is passed to Ellipsify too, even when it was short enough to keep.
        return localizableString.IsEmpty || localizableString.LocalizedValue.Length <= maxLength
            ? localizableString
            : new LocalizableString(localizableString.OriginalValue.Substring(0, Math.Min(localizableString.OriginalValue.Length, maxLength - 1)).Ellipsify(),
                localizableString.LocalizedValue.Substring(0, maxLength - 1).Ellipsify());
    }

    //  This method mirrors string.Trim
    public static LocalizableString Trim(this LocalizableString localizableString)
    {
        return new LocalizableString(
            localizableString.OriginalValue.Trim(),
            localizableString.LocalizedValue.Trim());
    }

    //  This method mirrors StringUtil.Ellipsify
    public static LocalizableString Ellipsify(this LocalizableString localizableString)
    {
        return new LocalizableString(
            localizableString.OriginalValue.Ellipsify(),
            localizableString.LocalizedValue.Ellipsify());
    }

    public static LocalizableString ToLower(this LocalizableString localizableString)
    {
        // The original is lowered with the default culture and the localized half with the current
        // UI culture, so culture-specific casing rules apply only to the localized text.
        return new LocalizableString(
            localizableString.OriginalValue.ToLower(Localizations.DefaultCulture),
            localizableString.LocalizedValue.ToLower(Localizations.CurrentUICulture));
    }

    public static LocalizableString LowerCaseFirst(this LocalizableString localizableString)
    {

        // Only the first character changes and the rest is kept; a null or empty half becomes an
        // empty string. Example: "Save File" gives "save File".
        var originalLowerFirstChar = string.IsNullOrEmpty(localizableString.OriginalValue)
            ? string.Empty
            : char.ToLower(localizableString.OriginalValue[0], Localizations.DefaultCulture) +
              localizableString.OriginalValue[1..];

        var localizedLowerFirstChar = string.IsNullOrEmpty(localizableString.LocalizedValue)
            ? string.Empty
            : char.ToLower(localizableString.LocalizedValue[0], Localizations.CurrentUICulture) +
              localizableString.LocalizedValue[1..];

        return new LocalizableString(originalLowerFirstChar, localizedLowerFirstChar);
    }

    //  This method mirrors string.Concat
    public static LocalizableString Concat(this LocalizableString localizableString, params object[] otherStrings)
    {
        // The receiver is prepended to the arguments. Each argument adds its matching half when it
        // is a LocalizableString; otherwise string.Concat converts it as usual. Example: pair A/a
        // concatenated with " " and pair B/b gives A B / a b.
        return new LocalizableString(
            string.Concat(otherStrings.Select(s => s is LocalizableString o ? o.OriginalValue : s)
                .Prepend(localizableString.OriginalValue)),
                    string.Concat(otherStrings.Select(s => s is LocalizableString o ? o.LocalizedValue : s)
                .Prepend(localizableString.LocalizedValue)));
    }

    //  This method mirrors string.DeCamelCase
    public static LocalizableString DeCamelCase(this LocalizableString localizableString,
        bool firstCharToLower = false)
    {
        return new LocalizableString(
            localizableString.OriginalValue.DeCamelCase(Localizations.DefaultCulture, firstCharToLower),
            localizableString.LocalizedValue.DeCamelCase(Localizations.CurrentUICulture, firstCharToLower));
    }

    //  This method mirrors string.Join
    public static LocalizableString Separated(this System.Collections.Generic.IEnumerable<LocalizableString> localizableStrings, string separator)
    {
        // A null separator is rejected here because the same plain string is used for both halves.
        if (separator == null) throw new ArgumentNullException(nameof(separator));
        return Separated(localizableStrings, separator, separator);
    }

    //  This method mirrors string.Join
    public static LocalizableString Separated(this System.Collections.Generic.IEnumerable<LocalizableString> localizableStrings, LocalizableString separator)
    {
        // Both halves of the separator must be non-null; empty separators are allowed.
        ValidateMore.LocalizableStringArgumentNotNull(separator, nameof(separator));
        return Separated(localizableStrings, separator.OriginalValue, separator.LocalizedValue);
    }

    //  This method mirrors string.TitleCase
    public static LocalizableString TitleCase(this LocalizableString localizableString)
    {
        return new LocalizableString(localizableString.OriginalValue.TitleCase(Localizations.DefaultCulture), localizableString.LocalizedValue.TitleCase(Localizations.CurrentUICulture));
    }

    public static LocalizableString UpperCaseFirst(this LocalizableString localizableString)
    {
        // Mirrors LowerCaseFirst with upper-casing: "save file" gives "Save file", and a null or
        // empty half becomes an empty string.
        var originalUpperFirstChar = string.IsNullOrEmpty(localizableString.OriginalValue)
            ? string.Empty
            : char.ToUpper(localizableString.OriginalValue[0], Localizations.DefaultCulture) +
              localizableString.OriginalValue[1..];

        var localizedUpperFirstChar = string.IsNullOrEmpty(localizableString.LocalizedValue)
            ? string.Empty
            : char.ToUpper(localizableString.LocalizedValue[0], Localizations.CurrentUICulture) +
              localizableString.LocalizedValue[1..];

        return new LocalizableString(originalUpperFirstChar, localizedUpperFirstChar);
    }

    public static LocalizableString RemoveAccelerators(this LocalizableString localizableString)
    {
        // Keeps an even count of ampersands: a run of n becomes n minus n mod 2, so "&&&" becomes
        // "&&" and a lone "&" disappears.
        string Replacement(System.Text.RegularExpressions.Match str) => new('&', str.Length - str.Length % 2);

        // Runs of two or more are evened out first, then every ampersand with no ampersand beside
        // it is dropped. Example: "&File && Edit" becomes "File && Edit", and "&&&Open" becomes
        // "&&Open".
        var original = System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(localizableString.OriginalValue, "&{2,}", Replacement),
            "(?<!&)&(?!&)",
            Replacement);

        var localized = System.Text.RegularExpressions.Regex.Replace(localizableString.LocalizedValue, "&{2,}", Replacement);
        localized = System.Text.RegularExpressions.Regex.Replace(localized, "(?<!&)&(?!&)", Replacement);


        return new LocalizableString(original, localized);
    }

    /// <summary>
    /// Shared join: no items gives LocalizableString.Empty, one item is returned as it is, and more
    /// items are joined half by half with the matching separator. Example: items X/x and Y/y with
    /// separators ", " and "; " give "X, Y" and "x; y".
    /// </summary>
    private static LocalizableString Separated(System.Collections.Generic.IEnumerable<LocalizableString> localizableStrings,
        string originalStringSeparator, string localizedStringSeparator)
    {
        var stringsList = localizableStrings.ToList();
        return stringsList.Count switch
        {
            0 => LocalizableString.Empty,
            1 => stringsList[0],
            _ => new LocalizableString(string.Join(originalStringSeparator, stringsList.Select(ls => ls.OriginalValue)),
                string.Join(localizedStringSeparator, stringsList.Select(ls => ls.LocalizedValue)))
        };
    }
}
