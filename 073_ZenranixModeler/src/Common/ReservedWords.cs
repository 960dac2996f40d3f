using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public static class ZenranixReservedWords
    {
        /// <summary>
        /// Compared case-insensitively, so "Id" and "ID" are rejected as well as "id".
        /// </summary>
        public static readonly IReadOnlyList<string> Words = new[]
        {
            // Used in Zenranix as accessors: what is now (2013-06-05) in the documentation:
            // 'You are free to choose the names of your entities, attributes, and associations, except you cannot use:
            "ZenranixObject",
            "__filename__",
            "changedby",
            "changeddate",
            "context",
            "createddate",
            "currentUser",
            "empty",
            "guid",
            "id",
            "object",
            "owner",
            "submetaobjectname", // This is not documented but used in client side apparently.
            "type",
            // Deprecated
            "con"
        };

        /// <summary>
        /// The words after the "Deprecated" mark above: still accepted as names, but reported with a deprecation.
        /// </summary>
        public static readonly IReadOnlyList<string> DeprecatedWords = new[] { "con" };
    }

    /// <summary>
    /// The keywords and literals of the Java language, which generated Java code can't use as names.
    /// </summary>
    public static class JavaReservedWords
    {
        public static readonly IReadOnlyList<string> Words = new[]
        {
            "abstract", "assert", "boolean", "break", "byte", "case", "catch", "char", "class", "const",
            "continue", "default", "do", "double", "else", "enum", "extends", "final", "finally", "float",
            "for", "goto", "if", "implements", "import", "instanceof", "int", "interface", "long", "native",
            "new", "package", "private", "protected", "public", "return", "short", "static", "strictfp", "super",
            "switch", "synchronized", "this", "throw", "throws", "transient", "try", "void", "volatile", "while",
            "true", "false", "null"
        };
    }

    /// <summary>
    /// The reserved words of JavaScript, which names used in generated client code can't be.
    /// </summary>
    public static class JavaScriptReservedWords
    {
        public static readonly IReadOnlyList<string> Words = new[]
        {
            "await", "break", "case", "catch", "class", "const", "continue", "debugger", "default", "delete",
            "do", "else", "enum", "export", "extends", "false", "finally", "for", "function", "if",
            "implements", "import", "in", "instanceof", "interface", "let", "new", "null", "package", "private",
            "protected", "public", "return", "static", "super", "switch", "this", "throw", "true", "try",
            "typeof", "var", "void", "while", "with", "yield"
        };
    }

    // This is both used by Core and Desktop to check names of Elements
    // Since we need to be extra careful, it should be independent of "imports" from the model in the future.

    public static class NameUtil
    {
        /// <summary>
        /// Built once at type load from both word lists.
        /// </summary>
        private static readonly string[] JavaAndZenranixReservedWords = JavaReservedWords.Words.Concat(ZenranixReservedWords.Words).ToArray();

        public static Result IsValidName(NameConfig config, string name)
        {
            // Skips every check, including the empty check.
            if (config.AllowEverything)
            {
                return Result.Success();
            }

            if (string.IsNullOrEmpty(name))
            {
                return Result.Failure("The name cannot be empty.");
            }

            // First character a letter or underscore, then letters, digits, underscores and, if
            // allowed, spaces. E.g. "1abc" and "a-b" fail, "_a1" passes.
            var regexPattern = "^[a-zA-Z_][a-zA-Z0-9_" + (config.AllowSpaces ? " " : "") + "]*$";

            if (!System.Text.RegularExpressions.Regex.IsMatch(name, regexPattern))
            {
                return Result.Failure("The name '{0}' is not valid. Names should start with a letter and can only contain letters, digits{1} and underscores.", name,
                    config.AllowSpaces ? ", spaces" : "");
            }

            if (!config.AllowJavaAndZenranixReservedWords && IsJavaOrZenranixReservedWord(name))
            {
                // AllowEmpty only lifts the ban on the word "empty", in any casing.
                if (!(name.ToLowerInvariant() == "empty" && config.AllowEmpty))
                {
                    return Result.Failure("The name '" + name + "' is a reserved word.");
                }
            }

            if (!config.AllowJavaScriptReservedWords && IsJavaScriptReservedWord(name))
            {
                return Result.Failure("The name '" + name + "' is a reserved word.");
            }

            // Length is checked last, so an invalid or reserved name reports that failure instead.
            if (config.MaxLength > 0 && name.Length > config.MaxLength)
            {
                return Result.Failure("The name '" + name + "' is too long. A maximum of " + config.MaxLength + " characters is allowed.");
            }

            return Result.Success();
        }

        private static bool IsJavaScriptReservedWord(string name)
        {
            return JavaScriptReservedWords.Words.Any(w => w.EqualsIgnoreCase(name));
        }

        private static bool IsJavaOrZenranixReservedWord(string name)
        {
            return System.Array.Exists(JavaAndZenranixReservedWords, reservedWord => reservedWord.EqualsIgnoreCase(name));
        }

        /// <summary>
        /// The form most callers use: the name also keeps clear of the reserved words.
        /// </summary>
        public static string ReplaceInvalidChars(this string name) => ReplaceInvalidChars(name, true);

        /// <summary>
        /// Turns any text into a name the pattern accepts: "3d view" becomes "_3d_view". Empty
        /// input stays empty, which IsValidName still rejects.
        /// </summary>
        public static string ReplaceInvalidChars(this string name, bool checkForReservedWords)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            if (char.IsDigit(name[0]))
            {
                name = "_" + name;
            }

            name = System.Text.RegularExpressions.Regex.Replace(name, @"[^a-zA-Z0-9_]", "_");
            // Prefixes underscores until no longer reserved, e.g. "type" becomes "_type".
            while (checkForReservedWords && IsJavaOrZenranixReservedWord(name))
            {
                name = "_" + name;
            }

            return name;
        }

        public static string ReplaceInvalidChars(string name, NameConfig config)
        {
            // The Java/Zenranix pass runs first; the JavaScript pass may add more underscores
            // afterwards.
            name = ReplaceInvalidChars(name, !config.AllowJavaAndZenranixReservedWords);

            if (!config.AllowJavaScriptReservedWords)
            {
                while (IsJavaScriptReservedWord(name))
                {
                    name = "_" + name;
                }
            }

            return name;
        }

        /// <summary>
        /// A name that is valid but one of the deprecated reserved words gets a deprecation; other names none.
        /// </summary>
        public static Option<ProblemDescription> CheckDeprecatedName(NameConfig config, string name)
        {
            if (config.AllowEverything || config.AllowJavaAndZenranixReservedWords || string.IsNullOrEmpty(name))
            {
                return Option.None;
            }

            if (!ZenranixReservedWords.DeprecatedWords.Any(w => w.EqualsIgnoreCase(name)))
            {
                return Option.None;
            }

            return new ProblemDescription("", "The name '" + name + "' is deprecated because it is a reserved word.");
        }

        public static Result ValidateNewName(string newName, NameConfig config, IEnumerable<string> existingNames)
        {
            Result nameIsValid = IsValidName(config, newName);

            if (!nameIsValid.Successful)
            {
                return nameIsValid;
            }

            // A null list skips the duplicate check; comparison ignores case.
            if (existingNames != null && existingNames.Any(item => item.EqualsIgnoreCase(newName)))
            {
                return Result.Failure("The name '" + newName + "' is already in use.");
            }

            return Result.Success();
        }

        public static Result ValidateRename(string oldName, string newName, NameConfig config, IEnumerable<string> existingNames)
        {
            Result nameIsValid = IsValidName(config, newName);

            if (!nameIsValid.Successful)
            {
                return nameIsValid;
            }

            // The old name is excluded so changing only the casing, e.g. "Order" to "order", is
            // allowed. existingNames must not be null here.
            if (existingNames.Any(item => item.EqualsIgnoreCase(newName) && !item.EqualsIgnoreCase(oldName)))
            {
                return Result.Failure("The name '" + newName + "' is already in use.");
            }

            return Result.Success();
        }

        /// <summary>
        /// Shows the failure to the user in a dialog and returns false; the optional identifier
        /// check can still abort through a confirmation.
        /// </summary>
        public static bool CheckNewName(IHasContext context, NameConfig config, IEnumerable<string> existingNames, string newName, System.Func<string, Identifier> createIdentifier = null)
        {
            Result result = ValidateNewName(newName, config, existingNames);
            if (!result.Successful)
            {
                Utility.Dialogs.Info(result.ErrorMessage);
                return false;
            }

            if (createIdentifier != null)
            {
                var identifier = createIdentifier(newName);
                
                if (!Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>().CheckNameCaptureConfirm(context.GetProject(), identifier))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The name with its invalid characters replaced, made unique among existingNames with a
        /// number the way GetUniqueName counts: "Name" with "Name" taken gives "Name1", "Item2"
        /// with "Item2" taken gives "Item3".
        /// </summary>
        public static string GetValidUniqueName(this string name, IEnumerable<string> existingNames)
        {
            var validName = ReplaceInvalidChars(name);
            var names = new HashSet<string>(existingNames);
            if (!names.Contains(validName))
            {
                return validName;
            }

            var match = System.Text.RegularExpressions.Regex.Match(validName, @"^(.+\D)(\d+)$");
            var prefix = match.Success ? match.Groups[1].Value : validName;
            var number = match.Success && int.TryParse(match.Groups[2].Value, out var parsed) ? parsed : 1;
            while (names.Contains(prefix + number))
            {
                number++;
            }
            return prefix + number;
        }

        // returns a name that is not in use. Names look like namePrefix + number
        public static string GetUniqueName(this INamedObject element, string namePrefix, System.Collections.Generic.ISet<string> existingNames)
        {
            // The current name is kept if it is nonempty and free.
            if (element.Name != "" && !existingNames.Contains(element.Name))
            {
                return element.Name;
            }

            var (elementNamePrefix, localNumber) = ParseElementName(element, namePrefix);

            // Counts up from the parsed number until free, e.g. "Page2" with "Page2" and "Page3"
            // taken yields "Page4".
            while (true)
            {
                string suggestedName = elementNamePrefix + localNumber;
                if (!existingNames.Contains(suggestedName))
                {
                    return suggestedName;
                }

                localNumber++;
            }
        }

        /// <summary>
        /// Splits a trailing number off the name: "Page12" gives ("Page", 12); "Page" or "12" give
        /// the whole name with 1; an empty name gives the prefix with 1.
        /// </summary>
        public static (string, int) ParseElementName(INamedObject element, string namePrefix)
        {
            if (string.IsNullOrEmpty(element.Name))
            {
                return (namePrefix, 1);
            }

            // The prefix must end in a non-digit, so all-digit names do not match.
            var match = new System.Text.RegularExpressions.Regex(@"^(.+\D)(\d+)$").Match(element.Name);

            if (!match.Success)
            {
                return (element.Name, 1);
            }

            var elementName = match.Groups[1].Value;
            // Digits that overflow an int restart numbering at 1.
            if (!int.TryParse(match.Groups[2].Value, out var localNumber))
            {
                return (elementName, 1);
            }

            return (elementName, localNumber);
        }
    }
}
