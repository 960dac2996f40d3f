/*
 * Exchanges a refresh token for new access and id tokens at the token endpoint. The outcome is a
 * RefreshTokensResponse with status Success, Failure or None. A refresh context supplies the
 * client id, endpoint and user agent. If it is offline, needs proxy authentication or already
 * carries an error, nothing is sent and None is returned. Otherwise parameters are validated and
 * the request is posted, synchronously or asynchronously. CreateResultFromResponse then maps
 * transport problems to None and server or content problems to Failure, writing the reason into
 * the context.
 */
using System;
using System.Security;
using System.Threading.Tasks;

using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

using RestSharp;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class RefreshedTokensProvider : IRefreshedTokensProvider
    {
        private readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRestClientFactory restClientFactory;
        private readonly IIdTokenDecoder idTokenDecoder;
        private readonly ISsoContextCreator ssoContextCreator;

        /// <summary>
        /// A shared None result, built once, with no tokens and an expiry of 0.
        /// AuthenticationTokensRefresher keeps the stored credentials when it receives None.
        /// </summary>
        private readonly RefreshTokensResponse refreshTokensNoResponse;

        public RefreshedTokensProvider(IRestClientFactory restClientFactory, IIdTokenDecoder idTokenDecoder, ISsoContextCreator ssoContextCreator)
        {
            this.restClientFactory = restClientFactory;
            this.idTokenDecoder = idTokenDecoder;
            this.ssoContextCreator = ssoContextCreator;
            refreshTokensNoResponse = new RefreshTokensResponse(null, null, 0, RefreshStatus.None);
        }

        public RefreshTokensResponse RetrieveRefreshedTokens(SecureString refreshToken)
        {
            var ssoContext = ssoContextCreator.CreateRefreshContext();

            // This check returns before ValidateParameters, so a null refresh token does not throw
            // while offline.
            if (ssoContext.IsOffline || ssoContext.IsProxyAuthenticationRequired || !string.IsNullOrEmpty(ssoContext.ErrorMessage))
            {
                return refreshTokensNoResponse;
            }

            // Throws ArgumentNullException or ArgumentException. Unlike the context checks above,
            // these problems are not turned into a status.
            ValidateParameters(refreshToken, ssoContext);

            var refreshResponse = RequestRefreshResponse(refreshToken, ssoContext);
            return CreateResultFromResponse(refreshResponse, ssoContext);
        }

        public async Task<RefreshTokensResponse> RetrieveRefreshedTokensAsync(SecureString refreshToken)
        {
            var ssoContext = await ssoContextCreator.CreateRefreshContextAsync().ConfigureAwait(false);

            if (ssoContext.IsOffline || ssoContext.IsProxyAuthenticationRequired || !string.IsNullOrEmpty(ssoContext.ErrorMessage))
            {
                return refreshTokensNoResponse;
            }

            ValidateParameters(refreshToken, ssoContext);

            // This await has no ConfigureAwait(false), so the continuation resumes on the captured
            // context if there is one.
            var refreshResponse = await RequestRefreshResponseAsync(refreshToken, ssoContext);
            return CreateResultFromResponse(refreshResponse, ssoContext);
        }

        private static void ValidateParameters(SecureString refreshToken, SsoRefreshContext ssoContext)
        {
            if (refreshToken == null)
            {
                throw new ArgumentNullException(nameof(refreshToken));
            }

            if (string.IsNullOrEmpty(ssoContext.ClientId))
            {
                throw new ArgumentException($"{nameof(ssoContext.ClientId)} should have a value", nameof(ssoContext));
            }

            if (ssoContext.OpenIdConfig == null)
            {
                throw new ArgumentException($"{nameof(ssoContext.OpenIdConfig)} should have a value", nameof(ssoContext));
            }

            if (string.IsNullOrEmpty(ssoContext.OpenIdConfig.TokenEndpoint))
            {
                throw new ArgumentException($"{nameof(ssoContext.OpenIdConfig.TokenEndpoint)} should have a value", nameof(ssoContext));
            }
        }

        private IRestResponse<RefreshResponse> RequestRefreshResponse(SecureString refreshToken, SsoRefreshContext ssoRefreshContext)
        {
            var client = restClientFactory.Create(ssoRefreshContext.OpenIdConfig.TokenEndpoint, ssoRefreshContext.UserAgent);
            var request = CreateRefreshTokenRequest(ssoRefreshContext.ClientId, refreshToken);
            return client.Execute<RefreshResponse>(request);
        }

        private Task<IRestResponse<RefreshResponse>> RequestRefreshResponseAsync(SecureString refreshToken, SsoRefreshContext ssoRefreshContext)
        {
            var client = restClientFactory.Create(ssoRefreshContext.OpenIdConfig.TokenEndpoint, ssoRefreshContext.UserAgent);
            var request = CreateRefreshTokenRequest(ssoRefreshContext.ClientId, refreshToken);
            return client.ExecuteAsync<RefreshResponse>(request);
        }

        /// <remarks>
        /// https://auth0.com/docs/tokens/refresh-token/use
        /// </remarks>
        private static IRestRequest CreateRefreshTokenRequest(string clientId, SecureString refreshToken)
        {
            var request = new RestRequest(Method.POST);
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("client_id", clientId);
            // The refresh token is turned into plain text here because it has to go into the form
            // body.
            request.AddParameter("refresh_token", refreshToken.ToUnsecuredString());
            return request;
        }

        /// <summary>
        /// Checks run in order and the first match decides. A Success always carries a payload
        /// verified by the id token decoder.
        /// </summary>
        private RefreshTokensResponse CreateResultFromResponse(IRestResponse<RefreshResponse> response, SsoRefreshContext ssoRefreshContext)
        {
            var failure = new RefreshTokensResponse(null, null, 0, RefreshStatus.Failure);

            // These cases mean no answer arrived at all: the request was not sent, timed out or
            // was aborted, or an error came with no HTTP status, such as a connection failure.
            // They give None, so the refresher keeps the credentials.
            if (response.ResponseStatus == ResponseStatus.None ||
                (response.ResponseStatus == ResponseStatus.Error && response.StatusCode == 0) ||
                response.ResponseStatus == ResponseStatus.TimedOut ||
                response.ResponseStatus == ResponseStatus.Aborted)
            {
                ssoRefreshContext.ErrorMessage = $"Refreshing tokens failed: no response. Status code: {response.StatusCode}";
                LoggerUtil.Error(logger, ssoRefreshContext.ErrorMessage);
                return refreshTokensNoResponse;
            }

            // These cases mean the server answered but the request failed: an HTTP error, a body
            // that could not be deserialized, or an OAuth error field such as a rejected refresh
            // token. They return Failure, which makes the refresher clear the credentials.
            if (response.ResponseStatus == ResponseStatus.Error ||
                response.Data == null ||
                !string.IsNullOrEmpty(response.Data.Error))
            {
                // string.Join writes null parts as empty strings, so missing details leave blank
                // lines instead of throwing.
                ssoRefreshContext.ErrorMessage = $"Refreshing tokens failed. Status code: {response.StatusCode}. " +
                                                 string.Join(Environment.NewLine, response.ErrorMessage, response.ErrorException, response.Data?.Error, response.Data?.ErrorDescription);

                LoggerUtil.Error(logger, ssoRefreshContext.ErrorMessage);
                return failure;
            }

            if (!int.TryParse(response.Data.ExpiresIn, out int expiresIn))
            {
                var errorMessage = $"Refreshing tokens failed: 'expires_in' should contain a number.";
                ssoRefreshContext.ErrorMessage = errorMessage;
                LoggerUtil.Error(logger, errorMessage);
                return failure;
            }

            // On failure the decoder writes its own ErrorMessage into the context and returns
            // null. The result carries no refresh token, and AuthenticationTokensRefresher stores
            // the one it sent.
            var idToken = idTokenDecoder.Decode(response.Data.IdToken, ssoRefreshContext);

            if (idToken != null)
            {
                return new RefreshTokensResponse(response.Data.AccessToken, idToken, expiresIn, RefreshStatus.Success);
            }

            return failure;
        }
    }
}
