/*
 * Decides whether the stored access token can still be used or can be renewed. An enduring token
 * returns true straight away. A missing refresh token logs and returns false. Otherwise the
 * refresh token goes to the refreshed-tokens provider, and the outcome is written back to the
 * token store. Refresh and RefreshAsync run the same steps and differ only in whether the provider
 * call is awaited. Both end in ProcessResponse, the one place where this class changes the store.
 */
using System;
using System.Security;
using System.Threading.Tasks;

using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class AuthenticationTokensRefresher : IAuthenticationTokensRefresher
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ITokenStore tokenStore;
        private readonly IRefreshedTokensProvider refreshedTokensProvider;

        public AuthenticationTokensRefresher(ITokenStore tokenStore, IRefreshedTokensProvider refreshedTokensProvider)
        {
            this.tokenStore = tokenStore;
            this.refreshedTokensProvider = refreshedTokensProvider;
        }

        /// <summary>
        /// Returns true when no refresh is needed or the refresh succeeded. Returns false when
        /// there is no refresh token, or when the provider reports Failure or None.
        /// </summary>
        public bool Refresh()
        {
            if (tokenStore.HasEnduringAccessToken)
            {
                return true;
            }

            var refreshToken = tokenStore.RefreshToken;

            if (SecureStringUtil.IsNullOrEmpty(refreshToken))
            {
                var message = $"Access token could not be automatically refreshed because no refresh token is available";
                LoggerUtil.Info(logger, message);
                return false;
            }

            var refreshedTokens = refreshedTokensProvider.RetrieveRefreshedTokens(refreshToken);

            return ProcessResponse(refreshedTokens, refreshToken);
        }

        public async Task<bool> RefreshAsync()
        {
            if (tokenStore.HasEnduringAccessToken)
            {
                return true;
            }

            var refreshToken = tokenStore.RefreshToken;

            if (SecureStringUtil.IsNullOrEmpty(refreshToken))
            {
                var message = $"Access token could not be automatically refreshed because no refresh token is available";
                LoggerUtil.Info(logger, message);
                return false;
            }

            // ConfigureAwait(false) lets the continuation, including the token store update in
            // ProcessResponse, run without returning to the caller's synchronization context.
            var refreshedTokens = await refreshedTokensProvider.RetrieveRefreshedTokensAsync(refreshToken).ConfigureAwait(false);

            return ProcessResponse(refreshedTokens, refreshToken);
        }

        /// <summary>
        /// Failure clears every stored credential, so the rejected refresh token is dropped with
        /// the rest. Success stores the new access and id tokens together with the same refresh
        /// token that was sent. None, meaning no answer, leaves the store untouched. Any other enum
        /// value throws.
        /// </summary>
        private bool ProcessResponse(RefreshTokensResponse response, SecureString refreshToken)
        {
            switch (response.Status)
            {
                case RefreshStatus.Failure:
                    LoggerUtil.Error(logger, "Request to retrieve refreshed tokens failed. Clearing credentials");
                    tokenStore.ClearCredentials();
                    return false;
                case RefreshStatus.Success:
                    tokenStore.StoreCredentials(response.AccessToken, refreshToken, response.IdToken, response.ExpiresIn);
                    return true;
                case RefreshStatus.None:
                    LoggerUtil.Error(logger, "Request to retrieve refreshed tokens returned status: None");
                    return false;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
