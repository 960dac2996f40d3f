/*
 * Builds the URL that starts a PKCE authorization-code sign-in at the provider's authorization
 * endpoint. Create throws ArgumentException on a missing client id, code challenge or endpoint, or
 * on an endpoint that is not a well-formed absolute URI. The URL is then assembled from the
 * endpoint, stripped of any query, plus fixed OAuth parameters.
 */
using System;

using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class AuthorizeRequestCreator : IAuthorizeRequestCreator
    {
        /// <summary>
        /// Must match the scheme of the redirect_uri below and the scheme AuthorizeRedirectHandler
        /// accepts.
        /// </summary>
        public string CallBackScheme => "ssoredirect";

        /// <summary>
        /// state is not checked and may be empty. config is read directly, so a null config throws
        /// NullReferenceException rather than ArgumentException.
        /// </summary>
        public AuthorizeRequest Create(string clientId, string codeChallenge, string state, OpenIdConfig config)
        {
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException($"{nameof(clientId)} should have a value", nameof(clientId));
            }

            if (string.IsNullOrEmpty(codeChallenge))
            {
                throw new ArgumentException($"{nameof(codeChallenge)} should have a value", nameof(codeChallenge));
            }

            if (config.AuthorizationEndpoint == null)
            {
                throw new ArgumentException($"{nameof(config.AuthorizationEndpoint)} should have a value", nameof(config));
            }

            if (!Uri.IsWellFormedUriString(config.AuthorizationEndpoint, UriKind.Absolute))
            {
                throw new ArgumentException($"Malformed {nameof(config.AuthorizationEndpoint)}", nameof(config));
            }

            return new AuthorizeRequest { Url = GetAuthorizeRequestUrl(clientId, codeChallenge, state, config) };
        }

        /// <remarks>
        /// https://auth0.com/docs/api/authentication#authorize-application
        /// </remarks>
        private static string GetAuthorizeRequestUrl(string clientId, string codeChallenge, string state, OpenIdConfig config)
        {
            var uri = new Uri(config.AuthorizationEndpoint);
            // Rebuilds the endpoint from scheme, authority and path only, dropping any query or
            // fragment. A path of /authorize/ followed by a query ends up as /authorize with no
            // query.
            var baseUrl = uri.Scheme + Uri.SchemeDelimiter + uri.Authority + uri.AbsolutePath;
            baseUrl = baseUrl.TrimEnd('/'); // We need to remove the trailing "/" for the system browser to follow the redirect
            // Values are concatenated without URL encoding, so clientId and state must already be
            // URL-safe; the base64url code challenge is. Scopes are separated by spaces, as OAuth
            // specifies. S256 says the challenge is the SHA-256 of the verifier, as PkceGenerator
            // computes it.
            return baseUrl +
                "?response_type=code" +
                $"&client_id={clientId}" +
                "&redirect_uri=ssoredirect://oauth/callback" +
                "&scope=openid mx:user:profile:v1:read mx:datahub:services:read mx:modelrepository:read mx:modelrepository:write mx:assist:mars:v1 mx:dm:v1 offline_access" +
                $"&code_challenge={codeChallenge}" +
                "&code_challenge_method=S256" +
                $"&state={state}";
        }
    }
}
