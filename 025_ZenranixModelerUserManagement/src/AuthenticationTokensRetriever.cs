/*
 * Completes the authorization-code step of sign-in. It checks the SSO retrieve context and posts
 * the code, code verifier and client id to the token endpoint. It then checks the reply, verifies
 * the id token through the id token decoder and stores the tokens. A bad context throws, while a
 * bad reply or id token only returns false, with the reason left in the context's ErrorMessage.
 * The token store is written only after every check has passed, so a failed attempt leaves it as
 * it was.
 */
using System;
using System.Security;

using Jose;

using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

using RestSharp;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class AuthenticationTokensRetriever : IAuthenticationTokensRetriever
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRestClientFactory restClientFactory;
        private readonly ITokenStore tokenStore;
        private readonly IIdTokenDecoder idTokenDecoder;

        public AuthenticationTokensRetriever(IRestClientFactory restClientFactory, ITokenStore tokenStore, IIdTokenDecoder idTokenDecoder)
        {
            this.restClientFactory = restClientFactory;
            this.tokenStore = tokenStore;
            this.idTokenDecoder = idTokenDecoder;
        }

        /// <summary>
        /// Returns true only when tokens were stored. ValidateContext throws ArgumentNullException
        /// or ArgumentException before any request is sent.
        /// </summary>
        public bool RetrieveAndStoreTokens(SsoRetrieveContext ssoRetrieveContext)
        {
            ValidateContext(ssoRetrieveContext);

            var tokenResponse = RequestTokens(ssoRetrieveContext);

            // expiresIn is the reply's text field parsed as an integer: "3600" gives 3600, while
            // "3600s" or an empty value fails the whole retrieval.
            if (!ValidateTokenResponse(tokenResponse, ssoRetrieveContext, out int expiresIn))
            {
                return false;
            }

            var response = tokenResponse.Data;

            // The decoder returns the verified payload of the id token, not the raw token, and
            // returns null after writing its own reason into the context. That payload is what
            // gets stored as the id token.
            var idToken = idTokenDecoder.Decode(response.IdToken, ssoRetrieveContext);
            if (idToken == null)
            {
                return false;
            }

            tokenStore.StoreCredentials(response.AccessToken, response.RefreshToken, idToken, expiresIn);

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and the first problem throws. Each ArgumentException names
        /// the context as the parameter. TokenEndpoint must be a well-formed absolute URI, so a
        /// relative path such as "/oauth/token" is rejected even though it is non-null.
        /// </summary>
        private static void ValidateContext(SsoRetrieveContext ssoRetrieveContext)
        {
            if (ssoRetrieveContext == null)
            {
                throw new ArgumentNullException(nameof(ssoRetrieveContext));
            }

            if (string.IsNullOrEmpty(ssoRetrieveContext.ClientId))
            {
                throw new ArgumentException($"{nameof(ssoRetrieveContext.ClientId)} should have a value", nameof(ssoRetrieveContext));
            }

            if (string.IsNullOrEmpty(ssoRetrieveContext.CodeVerifier))
            {
                throw new ArgumentException($"{nameof(ssoRetrieveContext.CodeVerifier)} should have a value", nameof(ssoRetrieveContext));
            }

            if (string.IsNullOrEmpty(ssoRetrieveContext.Code))
            {
                throw new ArgumentException($"{nameof(ssoRetrieveContext.Code)} should have a value", nameof(ssoRetrieveContext));
            }

            if (ssoRetrieveContext.OpenIdConfig == null)
            {
                throw new ArgumentException($"{nameof(ssoRetrieveContext.OpenIdConfig)} should have a value", nameof(ssoRetrieveContext));
            }

            var config = ssoRetrieveContext.OpenIdConfig;
            if (config.TokenEndpoint == null)
            {
                throw new ArgumentException($"{nameof(config.TokenEndpoint)} should have a value", nameof(ssoRetrieveContext));
            }

            if (!Uri.IsWellFormedUriString(config.TokenEndpoint, UriKind.Absolute))
            {
                throw new ArgumentException($"Malformed {nameof(config.TokenEndpoint)}", nameof(ssoRetrieveContext));
            }
        }

        /// <summary>
        /// Three checks run in order: no deserialized body, a non-empty OAuth error field, then a
        /// non-numeric expires_in. Each failure sets the context's ErrorMessage, logs it and
        /// returns false. expiresIn stays 0 unless the final parse succeeds.
        /// </summary>
        private static bool ValidateTokenResponse(IRestResponse<TokenResponse> tokenResponse, ISsoContext ssoContext, out int expiresIn)
        {
            expiresIn = 0;

            if (tokenResponse.Data == null)
            {
                ssoContext.ErrorMessage = "Getting tokens failed." + tokenResponse.GetErrorMessage();
                LoggerUtil.ErrorException(logger, ssoContext.ErrorMessage, tokenResponse.ErrorException);
                return false;
            }

            if (!string.IsNullOrEmpty(tokenResponse.Data.Error))
            {
                ssoContext.ErrorMessage = $"Getting tokens failed." +
                                          $"{Environment.NewLine}Error: {tokenResponse.Data.Error}" +
                                          $"{Environment.NewLine}{tokenResponse.Data.ErrorDescription}";

                LoggerUtil.Error(logger, ssoContext.ErrorMessage);
                return false;
            }

            if (!int.TryParse(tokenResponse.Data.ExpiresIn, out expiresIn))
            {
                ssoContext.ErrorMessage = $"Getting tokens failed." +
                                          $"{Environment.NewLine}Error: 'expires_in' should contain a number.";

                LoggerUtil.Error(logger, ssoContext.ErrorMessage);
                return false;
            }

            return true;
        }

        private IRestResponse<TokenResponse> RequestTokens(SsoRetrieveContext ssoRetrieveContext)
        {
            // A new client is built for each call, aimed at the token endpoint and carrying the
            // context's user agent. The request runs synchronously.
            var client = restClientFactory.Create(ssoRetrieveContext.OpenIdConfig.TokenEndpoint, ssoRetrieveContext.UserAgent);
            var request = CreateRequest(ssoRetrieveContext);
            return client.Execute<TokenResponse>(request);
        }

        /// <remarks>
        /// https://auth0.com/docs/flows/guides/auth-code-pkce/call-api-auth-code-pkce
        /// </remarks>
        private static IRestRequest CreateRequest(SsoRetrieveContext ssoRetrieveContext)
        {
            // These are the form parameters of a PKCE authorization-code exchange. Under OAuth the
            // redirect_uri must equal the one sent in the authorize request built by
            // AuthorizeRequestCreator, or the token endpoint will not accept the code.
            var request = new RestRequest(Method.POST);
            request.AddParameter("grant_type", "authorization_code");
            request.AddParameter("client_id", ssoRetrieveContext.ClientId);
            request.AddParameter("code", ssoRetrieveContext.Code);
            request.AddParameter("code_verifier", ssoRetrieveContext.CodeVerifier);
            request.AddParameter("redirect_uri", "ssoredirect://oauth/callback");
            return request;
        }
    }
}
