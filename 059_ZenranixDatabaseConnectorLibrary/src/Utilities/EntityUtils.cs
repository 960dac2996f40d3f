/*
 * Name helpers for generated entities and columns. They map model attribute proxy types to display
 * labels, pull table names out of SQL text, and turn arbitrary names into identifiers.
 * HandleReservedWordsAndSanitizationForColumns runs PrefixReservedKeyword before SanitizeNames,
 * and IsValidName checks a final name by throwing instead of returning a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.DatabaseConnector.Library.Exceptions;
using static Zenranix.DatabaseConnector.Library.Constants.IMxConstants;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class EntityUtils
    {
        public static string GetAttributeDataType(string type)
        {
            switch (type)
            {
                // Each fully qualified proxy type name maps to its label; any other string is
                // returned unchanged.
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.AutoNumberAttributeTypeProxy": return "AutoNumber";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BinaryAttributeTypeProxy": return "Binary";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BooleanAttributeTypeProxy": return "Boolean";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DateTimeAttributeTypeProxy": return "Date and time";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DecimalAttributeTypeProxy": return "Decimal";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.EnumerationAttributeTypeProxy": return "Enumeration";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.HashedStringAttributeTypeProxy": return "Hashed String";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.IntegerAttributeTypeProxy": return "Integer";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.LongAttributeTypeProxy": return "Long";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.StringAttributeTypeProxy": return "String";
                default: return type;
            }
        }

        public static string PrefixReservedKeyword(string aName)
        {
            // The check compares the lowercased name with RESERVED_KEYWORDS, but the prefix keeps
            // the original casing; null, empty or blank names come back as given.
            return !string.IsNullOrWhiteSpace(aName) && RESERVED_KEYWORDS.Contains(aName.ToLower()) ? "_" + aName : aName;
        }

        // utility function to help extract entity name from query
        public static ISet<string> GetEntityName(string query)
        {
            ISet<string> names = new HashSet<string>();
            if (string.IsNullOrWhiteSpace(query))
            {
                return names;
            }
            // The keyword must follow a space or newline, so from at the very first character or
            // after a tab is not matched. The group takes the next run of non-space characters, so
            // select * from Users u join Orders o gives Users and Orders.
            var matches = Regex.Matches(query, @"( from|\nfrom| join|\njoin| into|\ninto)\s+(\S+)\s*?", RegexOptions.IgnoreCase).Cast<Match>();
            foreach (var index in matches)
            {
                var name = index.Groups[2].Value;
                // The set drops exact duplicates only; names that differ in case are both kept.
                names.Add(name.Trim());
            }

            return names;
        }
        /// <summary>
        /// This method sanitizes a name: leading and trailing non-word characters are removed
        /// and every other run of non-alphanumeric characters is replaced by "_".
        /// </summary>
        ///
        public static string SanitizeNames(string aName)
        {
            aName = Regex.Replace(aName, @"(^[^\w]+)|([^\w]+$)", "");
            // Underscores count as word characters in the first step but not in the second, so
            // runs of them collapse to one. For example, my-col name! becomes my_col_name, and
            // a__b becomes a_b.
            aName = Regex.Replace(aName, @"[^a-zA-Z0-9]+", "_");
            return aName;
        }

        public static string HandleReservedWordsAndSanitizationForColumns(String aName)
        {
            return EntityUtils.SanitizeNames(EntityUtils.PrefixReservedKeyword(aName));
        }

        public static void IsValidName(string aName)
        {
            // Requires an ASCII letter or underscore first, then only ASCII letters, digits and
            // underscores. Null or empty input fails, and since JoinWithComma drops null the
            // message is then just E031.
            if (!(aName != null && Regex.Match(aName, "^[a-zA-Z_][a-zA-Z0-9_]*$").Success))
            {
                throw new MxInvalidNameException(MessageUtils.JoinWithComma("E031", aName));
            }
        }
    }
}
