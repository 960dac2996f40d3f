/*
 * Rules for checking and normalizing the URI paths and names of published REST services. Space,
 * delimiter, unwise and reserved characters are merged into one illegal set, with a variant that
 * lets '/' through. IsValidUriPath rejects a path that contains these characters, and ToPathPart
 * strips them out. ValidateUriPrefix returns a problem description and location when a path starts
 * with a reserved prefix or with the project's URL prefix.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class RestValidation
    {
        private static readonly char[] delimiterCharacters = { '<', '>', '#', '%', '"' };
        private static readonly char[] unwiseCharacters = { '{', '}', ',', '\\', '^', '[', ']', '`' };
        private static readonly char[] reservedCharacters = { ';', '/', '?', ':', '@', '&', '=', '+', '$', ',' };
        /// <summary>
        /// '/' is illegal by default because it belongs to the reserved set.
        /// </summary>
        private static readonly char[] illegalUriCharacters = new [] { ' ' }.Concat(delimiterCharacters).Concat(unwiseCharacters).Concat(reservedCharacters).ToArray();

        private static readonly string[] illegalPathPrefixes = new[] { "api-doc", "xas", "reload" };
        private static readonly string illegalPathPrefixesFormatted = String.Join(", ", illegalPathPrefixes);

        private static readonly char[] illegalUriCharactersExceptSlash = illegalUriCharacters.Where(c => c != '/').ToArray();

        public static bool IsValidUriPath(string path, bool allowEmpty = false, bool allowSlash = false)
        {
            if (String.IsNullOrEmpty(path))
            {
                return allowEmpty;
            }

            var invalidCharacters = allowSlash ? illegalUriCharactersExceptSlash : illegalUriCharacters;

            // Both tests must pass. "orders/{id}" is rejected for its braces, and "a/b" passes
            // only when allowSlash is set.
            return Uri.IsWellFormedUriString(path, UriKind.Relative) && path.IndexOfAny(invalidCharacters) == -1;
        }

        private const int SIMPLE_IDENTIFIER_MAX_LENGTH = 480;

        /// <summary>
        /// Written from the message its callers report: a letter first, then letters or digits, at
        /// most 480 characters.
        /// </summary>
        public static bool IsValidSimpleIdentifier(string identifier)
        {
            // Char.IsLetter accepts any Unicode letter, not only ASCII, so "Größe1" passes.
            return !String.IsNullOrEmpty(identifier)
                && identifier.Length <= SIMPLE_IDENTIFIER_MAX_LENGTH
                && Char.IsLetter(identifier[0])
                && identifier.All(Char.IsLetterOrDigit);
        }

        private const int NAMESPACE_NAME_MAX_LENGTH = 512;

        /// <summary>
        /// Written from the message PublishedRestServiceBase reports: a letter first, then letters,
        /// digits or dots, at most 512 characters.
        /// </summary>
        public static bool IsValidNamespaceName(string namespaceName)
        {
            return !String.IsNullOrEmpty(namespaceName)
                && namespaceName.Length <= NAMESPACE_NAME_MAX_LENGTH
                && Char.IsLetter(namespaceName[0])
                && namespaceName.All(c => Char.IsLetterOrDigit(c) || c == '.');
        }

        public static (ProblemDescription Message, ILocation Location)? ValidateUriPrefix(string path, IProject project)
        {
            // A prefix matches only when followed by '/'. "xas/data" is rejected, but "xas" alone
            // or "xasdata" is not.
            if (illegalPathPrefixes.Any(p => path.StartsWith(p + "/")))
            {
                return (ProblemDescriptions.CE3472__PATH_STARTS_WITH_RESERVED_PREFIX(illegalPathPrefixesFormatted), null);
            }

            // A configured URL prefix from the project's web settings is also off limits; the
            // returned location points at that setting.
            var settings = project.Settings.GetPart<WebUIProjectSettingsPart>();
            var prefix = settings.UrlPrefix;
            if (prefix != null && path.StartsWith(prefix + "/"))
            {
                return (ProblemDescriptions.CE1527__LOCATION_SHOULD_NOT_START_WITH_PREFIX(prefix), new DocumentLocation(settings, nameof(settings.UrlPrefix)));
            }

            return null;
        }

        public static string ToPathPart(string value, bool allowSlash = false, bool allowUnderscore = false)
        {
            // Removes each illegal character, then lower-cases the result: "My Orders?" becomes
            // "myorders".
            var filteredValue = (allowSlash ? illegalUriCharactersExceptSlash : illegalUriCharacters)
                .Aggregate(value, (current, c) => current.Replace(c.ToString(), "")).ToLower();

            // Underscores are stripped unless allowUnderscore is set, so "order_line" becomes
            // "orderline".
            return allowUnderscore ? filteredValue : filteredValue.Replace("_", "");
        }
    }
}
