/*
 * Checks names against OData rules and returns a boolean or an optional problem. An identifier
 * must match a Unicode-category pattern and fit a per-version length cap. A namespace is a
 * dot-separated run of such identifiers. An alternative exposed name is checked as a URI path and
 * then compared with the exposed name, and None means it passes.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices
{
    using PublishedODataVersion = Zenranix.Modeler.Integration.ODataServices.Publish.PublishedODataVersion;

    public static class ODataValidation
    {
        /// <summary>
        /// The first character must be an underscore, a letter or a letter-number. Later characters
        /// may also be decimal digits, nonspacing or spacing marks, connector punctuation or format
        /// characters. Because the first character is required, an empty string never matches.
        /// </summary>
        private static readonly Regex identifierPattern = new Regex("^[_\\p{L}\\p{Nl}][_\\p{L}\\p{Nl}\\p{Nd}\\p{Mn}\\p{Mc}\\p{Pc}\\p{Cf}]{0,}$", RegexOptions.Compiled);

        /// <summary>
        /// Returns 128 for OData4 and 480 for OData3; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int IdentifierMaxLength(PublishedODataVersion publishedODataVersion)
        {
            switch (publishedODataVersion)
            {
                case PublishedODataVersion.OData4:
                    return 128;
                case PublishedODataVersion.OData3:
                    return 480;
                default:
                    throw new ArgumentOutOfRangeException(nameof(publishedODataVersion), publishedODataVersion, null);
            }
        }

        public static bool IsValidNamespaceName(string namespaceName, PublishedODataVersion oDataVersion)
        {
            // Split keeps empty segments, so "A..B" or a leading or trailing dot yields an empty
            // part that fails the pattern. The length cap applies to each part, not to the whole
            // name, and a null namespaceName throws instead of returning false.
            return namespaceName.Split('.').All(part => IsValidIdentifier(part, oDataVersion));
        }

        public static bool IsValidIdentifier(string identifier, PublishedODataVersion oDataVersion)
        {
            // Null short-circuits to false before the version lookup, and the length test runs
            // before the regex.
            return identifier is not null && identifier.Length <= IdentifierMaxLength(oDataVersion) && identifierPattern.IsMatch(identifier);
        }

        public static Option<ProblemDescription> ValidateAlternativeExposedName(string alternativeExposedName, string exposedName)
        {
            // The URI-path check runs first, so a malformed name reports CE6527 even if it also
            // equals exposedName.
            if (!RestValidation.IsValidUriPath(alternativeExposedName, true))
            {
                return Option.Some(ProblemDescriptions.CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING);
            }

            if (alternativeExposedName == exposedName)
            {
                return Option.Some(ProblemDescriptions.CE6426__ALTERNATIVE_EXPOSED_NAME_CANNOT_SAME_EXPOSED_NAME);
            }

            return Option.None;
        }
    }
}
