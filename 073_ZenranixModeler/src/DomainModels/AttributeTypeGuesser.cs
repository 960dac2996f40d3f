using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// Guesses an attribute type from a name. The most common type among same-named attributes in
    /// the project wins. Otherwise name patterns decide, and string is the fallback.
    /// </summary>
    class AttributeTypeGuesser : IAttributeTypeGuesser
    {
        public GuessTypeResult GuessType(IProject project, string attributeName)
        {
            GuessTypeResult guessedType;
            if (TryGetExistingType(project, attributeName, out guessedType))
            {
                return guessedType;
            }
            // Order matters because the first match wins. "isPasswordSet" becomes boolean before
            // the hashed check. "longitude" becomes decimal before the long check. "sizeType"
            // becomes long before the enum check.
            if (IsBoolean(attributeName))
            {
                return new GuessTypeResult(typeof(BooleanAttributeType));
            }
            if (IsDateTime(attributeName))
            {
                return new GuessTypeResult(typeof(DateTimeAttributeType));
            }
            if (IsAutoNumber(attributeName))
            {
                return new GuessTypeResult(typeof(AutoNumberAttributeType));
            }
            if (IsHashedString(attributeName))
            {
                return new GuessTypeResult(typeof(HashedStringAttributeType));
            }
            if (IsDecimal(attributeName))
            {
                return new GuessTypeResult(typeof(DecimalAttributeType));
            }
            if (IsInteger(attributeName))
            {
                return new GuessTypeResult(typeof(IntegerAttributeType));
            }
            if (IsLong(attributeName))
            {
                return new GuessTypeResult(typeof(LongAttributeType));
            }
            EnumerationIdentifier enumId;
            if (IsEnum(project, attributeName, out enumId))
            {
                return new GuessTypeResult(typeof(EnumerationAttributeType), enumId);
            }
            return new GuessTypeResult(typeof(StringAttributeType));
        }

        /// <summary>
        /// Tries the get existing type.
        /// </summary>
        /// <param name="project">Current Project</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="output">The output.</param>
        /// <returns><c>true</c> if an attribute with the same name exists; otherwise, <c>false</c>.</returns>
        private static bool TryGetExistingType(IProject project, string attributeName, out GuessTypeResult output)
        {
            // Name comparison is exact and case-sensitive.
            var existingAttributes = project.GetAllStorageObjects<Attr>().Where(attr => attr.Name == attributeName);
            var groupedAttributes = existingAttributes.GroupBy(attr => attr.Type.GetDataType());
            // The largest group, null when nothing matched. On a tie, it keeps the type that appeared
            // first in the storage enumeration.
            var maxSameTypesGroup = groupedAttributes.OrderByDescending(g => g.Count()).FirstOrDefault();
            if (maxSameTypesGroup != null)
            {
                var attr = maxSameTypesGroup.First();
                var type = attr.Type.GetType();
                // An enumeration id is carried only for enumeration types and is null otherwise.
                var enumId = (attr.Type as EnumerationAttributeType)?.EnumerationId;
                output = new GuessTypeResult(type, enumId);
                return true;
            }
            // On no match the type is null, so callers must honour the false return.
            output = new GuessTypeResult(null);
            return false;
        }

        /// <summary>
        /// Determines whether the specified attribute name is boolean.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is boolean; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>Starts with is
        /// or contains enable.</remarks>
        private static bool IsBoolean(string attributeName)
        {
            // Each prefix accepts either case for its first letter, e.g. "is" becomes "[Ii]s".
            var prefixes = new[] { "send", "is", "has", "show", "allow", "use" }.Select(w => $"[{char.ToUpperInvariant(w[0])}{char.ToLowerInvariant(w[0])}]{string.Join("",w.Skip(1))}");
            // The prefix must be followed by a capital, digit or underscore. So "isActive" and
            // "Has_items" match, but "issue" and "island" do not.
            var isBooleanRe = new Regex("^(" + string.Join("|", prefixes) + ")[A-Z0-9_]+", RegexOptions.Compiled);
            // "Active" and "Updated" must match whole and case-sensitively. "Enable" may appear
            // anywhere but needs the capital E.
            return isBooleanRe.IsMatch(attributeName) || attributeName.Equals("Active") || attributeName.Equals("Updated") || attributeName.Contains("Enable");
        }

        /// <summary>
        /// Determines whether the specified attribute name is auto number.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is auto number; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>No guesses, when the attributename contains ...id...</remarks>
        private static bool IsAutoNumber(string attributeName)
        {
            // Matches "_id" or "id_" in three casings, or "ID"/"Id" preceded by a word character,
            // as in "userId". A bare "Id" does not match.
            var isAutoNumberRe = new Regex("((_(id|ID|Id))|(id|ID|Id)_|(\\w+(ID|Id)))", RegexOptions.Compiled);
            return isAutoNumberRe.IsMatch(attributeName);
        }

        /// <summary>
        /// Determines whether the specified attribute name is date time.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is date time; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDateTime(string attributeName)
        {
            // Matches "_date"/"time_" forms, "Date"/"Time" after a lowercase letter or digit
            // ("startDate"), or a leading "date"/"time". It also matches endings such as Until,
            // From, On, _on, At and _at. Because the class after a leading word is optional,
            // "timeout" also matches.
            var isDateTimeRe = new Regex("(_([dD]ate|[tT]ime)|([dD]ate|[tT]ime)_)|[a-z0-9](Date|Time)|^([dD]ate|[tT]ime)[A-Z0-9]?|[uU]ntil$|[fF]rom$|On$|_on$|At$|_at$", RegexOptions.Compiled);
            return isDateTimeRe.IsMatch(attributeName);
        }

        /// <summary>
        /// Determines whether attribute is a hashed string.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        ///     <c>true</c> if the specified attribute name is a password; otherwise,
        ///     <c>false</c>.
        /// </returns>
        private static bool IsHashedString(string attributeName)
        {
            // A case-insensitive substring anywhere, so "PasswordHash" and "userpassword" both
            // match.
            var hashed = new Regex("(hash|password)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return hashed.IsMatch(attributeName);
        }

        /// <summary>
        /// Determines whether the specified attribute name is an enum.
        /// </summary>
        /// <param name="project">Current Project</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="enumerationId">Existing/matched Enumeration to link to</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is an enum; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsEnum(IProject project, string attributeName, out EnumerationIdentifier enumerationId)
        {
            var isEnum = new Regex("(enum|status|type)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var nameVariations = new[] { "enum", "status", "type", "enumeration" };
            // For "order" this tries "orderenum", "enumorder", "enum_order" and "order_enum", the
            // same forms for status, type and enumeration, and "order" itself, all lower-cased.
            var checks = GenerateVariations(attributeName, nameVariations).Append(attributeName).Select(variation => variation.ToLower());

            // The first enumeration whose lower-cased name is in that list wins.
            enumerationId = project.GetAllStorageObjects<IEnumeration>()
                .FirstOrDefault(enumeration => checks.Contains(enumeration.Name.ToLower()))
                ?.Identifier;


            // The result can be true with a null enumeration id when only the keyword pattern
            // matched.
            return enumerationId != null || isEnum.IsMatch(attributeName);
        }

        /// <summary>
        /// Determines whether the specified attribute name is decimal.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is decimal; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDecimal(string attributeName)
        {
            var isDecimal = new Regex("(decimal|amount|price|longitude|latitude|weight|percentage|average)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // "Rate" needs a capital R, as in "interestRate". Lowercase "rate" matches only after
            // non-word characters, so a bare "rate" is not decimal.
            var isDecimalRate = new Regex("(\\W+[Rr]ate|\\w*Rate)", RegexOptions.Compiled);
            return isDecimal.IsMatch(attributeName) || isDecimalRate.IsMatch(attributeName);
        }

        /// <summary>
        /// Determines whether the specified attribute name is an int.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>
        /// 	<c>true</c> if the specified attribute name is an int; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>Never specify an int or inherit from enum.</remarks>
        private static bool IsInteger(string attributeName)
        {
            // Case-insensitive substrings, so "nrOfItems" and "rowCount" match.
            var isNumber = new Regex("(sequence|width|height|index|length|nrof|number|count)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return isNumber.IsMatch(attributeName);
        }

        private static bool IsLong(string attributeName)
        {
            var isLong = new Regex("(long|size)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return isLong.IsMatch(attributeName);
        }

        private static IEnumerable<string> GenerateVariations(string input, IEnumerable<string> variations)
        {
            // Produces four forms per variation word: suffix, prefix, underscore prefix and
            // underscore suffix.
            return variations.SelectMany(variation => new[] { input + variation, variation + input, variation + "_" + input, input + "_" + variation });
        }
    }
}
