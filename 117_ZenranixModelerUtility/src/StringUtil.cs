/*
 * String helpers for display text and identifiers. They convert between camel case and spaced
 * words, apply title casing, truncate text and clean up whitespace. Others handle prefixes and
 * suffixes, make unique names and create short random or name-based identifiers. Pluralisation and
 * articles are passed to Humanizer and AvsAnLib. TitleCase uses NextWord and the exception list,
 * and the culture overloads call their culture-free versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using AvsAnLib;
using Humanizer;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public static class StringUtil
    {
        /// <summary>
        /// Words TitleCase leaves in lower case unless they start the text; each is compared with
        /// the lowercased word that NextWord reads.
        /// </summary>
        private static readonly string[] titleCaseExceptions = { "a", "an", "the", "in", "of", "to", "and", "or" };

        public static string NoneOrToString(this object value)
        {
            const string NONE = "(none)";
            return value.Apply(_ => value.ToString(), NONE);
        }

        /// <summary>
        /// Every run of whitespace, line breaks included, becomes one space before trimming: " a\n
        /// b " gives "a b".
        /// </summary>
        public static string Minify(this string value) => Regex.Replace(value, @"\s+", " ").Trim();

        /// <summary>
        /// Null and "" both give the default; whitespace-only text is returned as is.
        /// </summary>
        public static string WithDefault(this string text, string @default)
        {
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
            else
            {
                return @default;
            }
        }

        public static string LowerCaseFirst(this string text)
        {
            // Null and "" give ""; only the first character changes, using invariant casing.
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }
            else
            {
                return char.ToLowerInvariant( text[0] ) + text.Substring(1);
            }
        }

        public static string UpperCaseFirst(this string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }
            else
            {
                return char.ToUpperInvariant( text[0] ) + text.Substring(1);
            }
        }

        /// <summary>
        /// DeCamelCase for text of the given culture; the word breaks and case changes are the
        /// same for every culture the texts use.
        /// </summary>
        public static string DeCamelCase(this string text, System.Globalization.CultureInfo culture, bool firstCharToLower = false)
        {
            // The culture is not used; the result is that of the culture-free overload.
            return text.DeCamelCase(firstCharToLower);
        }

        public static string DeCamelCase(this string text, bool firstCharToLower = false)
        {
            // Underscores become spaces, so snake_case input also splits into words; text must not
            // be null.
            text = text.Replace('_', ' ').Trim();

            var sb = new StringBuilder();
            if(text.Length > 0)
            {
                sb.Append(firstCharToLower ? char.ToLowerInvariant(text[0]) : text[0]);
            }

            for(int i = 1; i < text.Length; i++)
            {
                var current = text[i];
                var prev = text[i - 1];
                var next = i + 1 < text.Length ? text[i + 1] : (char?)null;

                if(char.IsUpper(current))
                {
                    // A capital starts a new word after a lower-case letter, or after a capital
                    // when a lower-case letter follows, which ends an acronym: "XMLParser" gives
                    // "XML parser". A capital after a digit does not, so "Item2Name" stays as it
                    // is.
                    if(char.IsLower(prev) || char.IsUpper(prev) && char.IsLower(next ?? (char)0))
                    {
                        if(char.IsLetter(prev))
                        {
                            sb.Append(" ");
                        }

                        // The capital is lowered when a following character is not upper case, so
                        // "OrderId" gives "Order id", while a final capital stays: "FileA" gives
                        // "File A".
                        sb.Append(next != null && !char.IsUpper(next.Value) ? char.ToLowerInvariant(current) : current);
                        continue;
                    }
                }

                sb.Append(current);
            }

            // Collapses the double spaces that underscores next to spaces leave, e.g. "a_ b".
            text = Regex.Replace(sb.ToString(), "  +" ," ");
            return text;
        }

        public static string CamelCase(this string text)
        {
            return CamelCase(text, false);
        }

        public static string CamelCase(this string text, bool firstCharToLower)
        {
            // Null gives null and blank text gives "". Otherwise the text is split into words at
            // whitespace runs, and the words are joined with each later word's first letter
            // upper-cased and the rest unchanged: "order line item" gives "orderLineItem".
            if(text == null)
            {
                return null;
            }
            else if(text.Trim() == "")
            {
                return "";
            }
            var sb = new StringBuilder(text.Length);
            string[] words = Regex.Split(text.Trim(), @"\s+");

            for(int i = 0; i < words.Length; i++)
            {
                if(i == 0)
                {
                    if(firstCharToLower)
                    {
                        // Only the first word's first letter is lowered; without the flag it keeps
                        // its case.
                        sb.Append(char.ToLowerInvariant(words[i][0]));
                    }
                    else
                    {
                        sb.Append(words[i][0]);
                    }
                }
                else
                {
                    sb.Append(char.ToUpperInvariant(words[i][0]));
                }

                sb.Append(words[i].Substring(1));
            }
            return sb.ToString();
        }

        /// <summary>
        /// TitleCase for text of the given culture; the same words are capitalised for every
        /// culture the texts use.
        /// </summary>
        public static string TitleCase(this string text, System.Globalization.CultureInfo culture)
        {
            // The culture is not used; TitleCase runs with only the built-in exceptions.
            return text.TitleCase();
        }

        /// <summary>
        /// The text with an ellipsis character appended (one character, so a text cut to n - 1
        /// characters and ellipsified fits in n).
        /// </summary>
        public static string Ellipsify(this string text)
        {
            return text + "\u2026";
        }

        public static string TitleCase(this string text, params string[] exceptions)
        {
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }

            // Caller exceptions join the built-in list as given; words are lowercased before the
            // lookup, so only lower-case exceptions can match.
            var exceptionSet = new HashSet<string>( titleCaseExceptions.Concat(exceptions) );
            var builder = new StringBuilder(text.Length);
            // The first character is always upper-cased, even for an exception word: "the war of
            // the worlds" gives "The War of the Worlds".
            builder.Append( char.ToUpperInvariant(text[0]) );

            for(int i = 1; i < text.Length; i++)
            {
                // Only a space starts a word, so letters after tabs or hyphens keep their case;
                // letters inside words are never lowered.
                if(text[i - 1] == ' ' && !exceptionSet.Contains( NextWord(text, i) ))
                {
                    builder.Append( char.ToUpperInvariant(text[i]) );
                }
                else
                {
                    builder.Append( text[i] );
                }
            }
            return builder.ToString();
        }

        private static string NextWord(string text, int index)
        {
            var wordBuilder = new StringBuilder();
            // Reads from index up to the next space or the end of the text, lowercased.
            for(int i = index; i < text.Length; i++)
            {
                if(text[i] == ' ')
                {
                    break;
                }
                wordBuilder.Append( char.ToLowerInvariant(text[i]) );
            }
            return wordBuilder.ToString();
        }


        public static string GetUniqueNameIgnoreCase(string suggestedName, IEnumerable<string> scopeNames)
        {
            // Each candidate is compared with EqualsIgnoreCase against every name, so "name" in
            // scope turns "Name" into "Name_2"; the counter starts at 2 and rises until a free
            // name is found.
            var lowercaseNames = scopeNames.Select( s => s.ToLowerInvariant() ).ToSet();

            int i = 2;
            var nameToTest = suggestedName;
            while(lowercaseNames.Any(s => EqualsIgnoreCase(s, nameToTest)))
            {
                nameToTest = $"{suggestedName}_{i++}";
            }

            return nameToTest;
        }

        public static string CommasAnd(this IEnumerable<string> texts, string lastSeparator = " and ")
        {
            List<string> textList = texts.ToList();

            var result = "";

            string commaSeparator = "";

            // The separator before an item is chosen after the previous item: the last gap gets
            // lastSeparator, the others ", ". ["a","b","c"] gives "a, b and c", two items give "a
            // and b", one item gives itself and none gives "".
            for(int i = 0; i < textList.Count; i++)
            {
                result += commaSeparator + textList[i];
                commaSeparator = i == textList.Count - 2 ? lastSeparator : ", ";
            }

            return result;
        }

        /// <summary>
        /// a, b,   c   =>  a, b, c
        /// </summary>
        public static string Compactify(this string text)
        {
            // Null and "" give ""; other text gets the same whitespace collapse as Minify.
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }
    
            return Regex.Replace(text.Trim(), @"\s+", " ");
        }

        /// <summary>
        /// Reduces a possibly multi-line string to a single line by substituting new lines for
        /// a space.
        /// </summary>
        public static string ToSingleLine(this string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return "";
            }

            // A run of line breaks of any style becomes one space, so blank lines vanish; other
            // whitespace stays.
            return Regex.Replace( text, @"(\r\n?|\n)+", " " );
        }

        public static bool EqualsIgnoreCase(this string a, string b)
        {
            // Invariant-culture comparison: two nulls are equal, and a null never equals a string.
            return string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
        }




        /// <summary>
        /// Text that already contains a "\r\n" is returned unchanged, so mixed endings keep their
        /// lone "\n"; otherwise every "\n" becomes "\r\n".
        /// </summary>
        public static string UnixToWindowsNewLines(this string? text) =>
            text == null ? null : (text.Contains("\r\n") ? text : text.Replace("\n", "\r\n"));


        public static bool ContainsIgnoreCase(this string a, string b)
        {
            // Both sides are lowercased with invariant rules, so neither may be null.
            return a.ToLowerInvariant().Contains( b.ToLowerInvariant() );
        }

        /// <summary>
        /// The separator is the receiver: ", ".Join(items).
        /// </summary>
        public static string Join(this string separator, IEnumerable<string> items) => items.Separated(separator);

        public static string Truncate(this string value, int maxLength)
        {
            // Null and "" come back as they are; maxLength must not be negative.
            return string.IsNullOrEmpty(value) ? value : value.Substring(0, Math.Min(value.Length, maxLength));
        }

        public static string TruncateWithEllipsis(this string value, int maxLength)
        {
            // Longer text is cut to maxLength - 3 characters plus "...": "abcdefgh" at 5 gives
            // "ab...". value must not be null, and maxLength must be at least 3 whenever cutting
            // happens.
            var truncationPostfix = value.Length > maxLength ? "..." : null;
            var truncateTo = truncationPostfix != null ? maxLength - 3 : maxLength; //3 for the '...'
            return string.IsNullOrEmpty(value) ? value : value.Substring(0, System.Math.Min(value.Length, truncateTo)) + truncationPostfix;
        }

        /// <summary>
        /// Ensures string contains a certain postfix at the end
        /// </summary>
        public static string EnsureEndsWith(this string text, string postfix)
        {
            // string.EndsWith(string) compares using the current culture.
            return text.EndsWith(postfix) ? text : text + postfix;
        }

        /// <summary>
        /// Humanizer's Pluralize with inputIsKnownToBeSingular false, so words that are already
        /// plural are handled too.
        /// </summary>
        public static string Pluralize(this string text) => text.Pluralize(false);

        /// <summary>
        /// An empty delimiter gives the whole text as a single element.
        /// </summary>
        public static string[] SplitKeepDelimiter(this string text, string delimiter) =>
            delimiter != string.Empty ? SplitKeepDelimiterHelper(text, delimiter).ToArray() : new[] { text };

        private static IEnumerable<string> SplitKeepDelimiterHelper(string text, string delimiter)
        {
            int position = 0;

            // The split runs on invariant-lowercased copies, so the delimiter matches in any case.
            // The part lengths then cut the original text, keeping its casing: "aXbxc" with "x"
            // gives "a", "X", "b", "x", "c".
            var splitParts = text.ToLowerInvariant().Split(new[] { delimiter.ToLowerInvariant() }, StringSplitOptions.None);

            // The last part has no delimiter after it, so it is yielded after the loop from the
            // remaining position.
            foreach (string part in splitParts.Take(splitParts.Length - 1))
            {
                yield return text.Substring(position, part.Length);
                position += part.Length;
                
                yield return text.Substring(position, delimiter.Length);
                position += delimiter.Length;
            }
            yield return text.Substring(position);
        }
        
        public static string TrimEnd(this string source, string value, StringComparison stringComparison)
        {
            // Removes one occurrence only: "abab" trimmed of "ab" gives "ab", whereas
            // StripTrailing removes repeats.
            return !source.EndsWith(value, stringComparison) ? source : source.Remove(source.LastIndexOf(value, stringComparison));
        }

        ///<summary>
        /// Gets the appropriate article for a phrase, giving precedence for vowel sounds.
        ///</summary>
        ///<param name="phrase">Phrase to query</param>
        ///<returns>"a" or "an" as appropriate to the phrase</returns>
        public static string GetAOrAnArticle(this string phrase) => AvsAn.Query(phrase).Article;

        public static string PluralizeIf(this string str, bool condition) => condition ? str.Pluralize() : str;

        public static string Quote(this string str) => $"'{str}'";

        public static string EnsureStartsWith(this string str, string prefix) =>
            str.StartsWith(prefix) ? str : prefix + str;

        /// <summary>
        /// RemovePrefix and RemoveSuffix each remove at most one occurrence; the checks use
        /// culture-sensitive StartsWith and EndsWith.
        /// </summary>
        public static string RemovePrefix(this string str, string prefix) =>
            str.StartsWith(prefix) ? str.Substring(prefix.Length) : str;

        public static string RemoveSuffix(this string str, string suffix) =>
            str.EndsWith(suffix) ? str.Substring(0, str.Length-suffix.Length) : str;

        /// <summary>
        /// Null and "" both give defaultValue, which is itself null unless one is passed.
        /// </summary>
        [CanBeNull]
        public static string DefaultIfEmpty([CanBeNull] this string? str, string? defaultValue = null) =>
            !string.IsNullOrEmpty(str) ? str : defaultValue;

        /// <summary>
        /// Zero gives ""; Enumerable.Repeat throws for a negative count.
        /// </summary>
        public static string Spaces(int number) => Enumerable.Repeat(" ", number).Separated("");

        /// <summary>
        /// A Guid's 16 bytes encode to 24 Base64 characters ending in "=="; removing the padding
        /// leaves 22 characters, which may include '+' and '/'.
        /// </summary>
        public static string CreateShortIdentifier() => Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "");

        /// <summary>
        /// The same short form of a name-based ID: the same namespace and name always give the same
        /// identifier.
        /// </summary>
        public static string CreateShortIdentifier(Guid namespaceId, string name) => Convert.ToBase64String(global::Zenranix.Modeler.Storage.GuidUtil.Create(namespaceId, name).ToByteArray()).Replace("=", "");

        /// <summary>
        /// The suggested name, or when the scope has it already (same case), the first free one of
        /// "Name_2", "Name_3", ...
        /// </summary>
        public static string GetUniqueName(string suggestedName, IEnumerable<string> scopeNames)
        {
            // Unlike GetUniqueNameIgnoreCase, matching is case-sensitive: with "name" in scope,
            // "Name" is returned unchanged.
            var names = new HashSet<string>(scopeNames);
            var i = 2;
            var nameToTest = suggestedName;
            while (names.Contains(nameToTest))
            {
                nameToTest = $"{suggestedName}_{i++}";
            }

            return nameToTest;
        }

        /// <summary>
        /// The lines of the text, split at "\r\n", "\n" and "\r"; empty lines are kept unless
        /// removeEmptyLines is set.
        /// </summary>
        public static string[] ToLines(string text, bool removeEmptyLines)
        {
            // "\r\n" is listed first, so it counts as one break: "a\r\nb" gives two lines, not
            // three.
            return text.Split(new[] { "\r\n", "\n", "\r" }, removeEmptyLines ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }

        /// <summary>
        /// The plural of a (singular or plural) English name, e.g. "Customer" gives "Customers".
        /// </summary>
        public static string Plural(string name) => Pluralize(name);

        /// <summary>
        /// The singular of a (plural or singular) English name, e.g. "Customers" gives "Customer".
        /// </summary>
        public static string Singularize(string name) => InflectorExtensions.Singularize(name, false);

        /// <summary>
        /// The text without the suffix at its end, however often it repeats there: "a//" without
        /// "/" gives "a".
        /// </summary>
        public static string StripTrailing(string text, string suffix)
        {
            // An empty suffix would make EndsWith always true and the loop endless, so null or
            // empty input is returned unchanged.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(suffix)) return text;
            while (text.EndsWith(suffix, StringComparison.Ordinal))
            {
                text = text.Substring(0, text.Length - suffix.Length);
            }
            return text;
        }

        /// <summary>
        /// The text on one line: carriage returns and line feeds become the two characters "\r"
        /// and "\n".
        /// </summary>
        public static string EscapeLineEndings(string text)
        {
            // Null gives null; a "\r\n" becomes the four characters \r\n.
            return text?.Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
