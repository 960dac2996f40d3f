/*
 * Handles brace-delimited parameters in REST paths. For /orders/{id}/items/{itemId} it parses id
 * and itemId, rewrites the path to /orders/{}/items/{}, and validates it.
 */
namespace Zenranix.Modeler.Integration.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    public static class PathParameters
    {
        private static readonly Regex pathParametersRegex = new Regex(@"\{([^\}]+)\}", RegexOptions.Compiled);
        /// <summary>
        /// Matches an opening brace right after a character other than a slash, or a closing brace
        /// right before one, so /a{id} and /{id}x are rejected.
        /// </summary>
        private static readonly Regex invalidSlashesRegex = new Regex(@"[^/]{|}[^/]", RegexOptions.Compiled);

        public static List<string> ParseParameters(string path)
        {
            return pathParametersRegex.Matches(path).Cast<Match>().Select(match => match.Groups[1].Value).ToList();
        }

        private static string RemoveParameters(string path)
        {
            return pathParametersRegex.Replace(path, string.Empty);
        }

        public static string RemoveParameterNames(string path)
        {
            return pathParametersRegex.Replace(path, "{}");
        }

        public static bool IsValid(string path)
        {
            // The remainder with parameters removed, here /orders//items/, is what the URI path
            // check sees.
            return !invalidSlashesRegex.IsMatch(path) && RestValidation.IsValidUriPath(RemoveParameters(path), true, true);
        }
    }
}
