using System;
using System.Net;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Written from its callers (the WSDL and OData metadata readers): what a refused web request
    /// says about the authentication it asks for.
    /// </summary>
    public static class Network
    {
        public static LocalizableString ProxyAuthenticationErrorMessage { get; } =
            Localizations.I18n("The proxy server requires authentication. Please check the proxy settings.");

        public static bool IsProxyAuthenticationRequired(Exception exception) =>
            exception is WebException { Response: HttpWebResponse response } && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired;

        /// <summary>
        /// The realm of the server's challenge when the request was refused as unauthorized (401),
        /// empty when the challenge names none; no value for any other outcome.
        /// </summary>
        public static Option<string> GetAuthenticationChallengeRealm(Exception exception)
        {
            if (!(exception is WebException { Response: HttpWebResponse response }) || response.StatusCode != HttpStatusCode.Unauthorized)
            {
                return Option.None;
            }

            var match = Regex.Match(response.Headers[HttpResponseHeader.WwwAuthenticate] ?? string.Empty, "realm=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }
    }
}
