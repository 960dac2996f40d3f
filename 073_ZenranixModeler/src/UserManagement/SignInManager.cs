/*
 * Tracks whether a user is signed in, and serves identity claims and access tokens from an
 * injected token refresher and token store. Signing in first tries to refresh the stored tokens.
 * When that fails, it raises SignInRequested so a subscriber can take over. IsUserSignedIn gates
 * every getter except the silent ones, which return None instead. SignOut clears the store between
 * UserSigningOut and UserSignedOut. The file also declares the hidden option that caps the access
 * token's age.
 */
using System;
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    class SignInManager : ISignInManager
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IAuthenticationTokensRefresher authenticationTokensRefresher;
        private readonly ITokenStore tokenStore;


        public bool IsUserSignedIn { get; private set; }

        public SignInManager(IAuthenticationTokensRefresher authenticationTokensRefresher, ITokenStore tokenStore)
        {
            this.authenticationTokensRefresher = authenticationTokensRefresher;
            this.tokenStore = tokenStore;
        }

        /// <summary>
        /// Returns IsUserSignedIn rather than the refresh result. A failed refresh leaves the flag
        /// unchanged, so an already signed-in user still gets true. A SignInRequested handler that
        /// calls OnUserSignedIn synchronously also makes the result true. No UserSignedIn event is
        /// raised here.
        /// </summary>
        public bool SignIn(bool isAutoSignIn = false)
        {
            if (authenticationTokensRefresher.Refresh())
            {
                IsUserSignedIn = true;
            }
            else
            {
                // The handler is copied to a local before the null check, so an unsubscribe
                // between the check and the call cannot leave a null delegate.
                var handler = SignInRequested;
                if (handler != null)
                {
                    handler(isAutoSignIn);
                }
            }
            return IsUserSignedIn;
        }

        /// <summary>
        /// Works like SignIn. After ConfigureAwait(false), the flag update and the SignInRequested
        /// handlers may run on a thread-pool thread.
        /// </summary>
        public async Task<bool> SignInAsync(bool isAutoSignIn = false)
        {
            if (await authenticationTokensRefresher.RefreshAsync().ConfigureAwait(false))
            {
                IsUserSignedIn = true;
            }
            else
            {
                var handler = SignInRequested;
                if (handler != null)
                {
                    handler(isAutoSignIn);
                }
            }
            return IsUserSignedIn;
        }

        public Option<string> RetrieveUserName()
        {
            return GetValueFromIDToken<string>("preferred_username");
        }

        public Option<MxUserProfile> RetrieveUserProfile()
        {
            return GetValueFromIDToken<MxUserProfile>("mx:user:profile:v1");
        }

        /// <summary>
        /// sub is the OpenID Connect subject claim.
        /// </summary>
        public Option<string> RetrieveUserID()
        {
            return GetValueFromIDToken<string>("sub");
        }

        /// <summary>
        /// Throws when signed out. Otherwise it refreshes, and on failure it goes through SignIn,
        /// which may raise SignInRequested. The token is returned only if the store still counts it
        /// as enduring (at least half its lifetime left). A stale token therefore yields None
        /// rather than an expiring token.
        /// </summary>
        public Option<SecureString> RetrieveAccessToken()
        {
            if (!IsUserSignedIn)
            {
                LoggerUtil.Error(logger, "Access token cannot be retrieved when the user is not signed in");
                throw new NotSignedInException("No user is signed in");
            }
            if (!authenticationTokensRefresher.Refresh())
                SignIn();

            return tokenStore.HasEnduringAccessToken
                ? Option.Some(tokenStore.AccessToken)
                : Option.None;
        }

        public async Task<Option<SecureString>> RetrieveAccessTokenAsync()
        {
            if (!IsUserSignedIn)
            {
                LoggerUtil.Error(logger, "Access token cannot be retrieved when the user is not signed in");
                throw new NotSignedInException("No user is signed in");
            }
            if (!await authenticationTokensRefresher.RefreshAsync().ConfigureAwait(false))
                await SignInAsync().ConfigureAwait(false);

            return tokenStore.HasEnduringAccessToken
                ? Option.Some(tokenStore.AccessToken)
                : Option.None;
        }

        /// <summary>
        /// Like RetrieveAccessToken, but never asks the user to sign in: None when nobody is signed
        /// in or the tokens cannot be refreshed.
        /// </summary>
        public Option<SecureString> RetrieveAccessTokenSilently()
        {
            // The && chain short-circuits, so no refresh is attempted while nobody is signed in.
            return IsUserSignedIn && authenticationTokensRefresher.Refresh() && tokenStore.HasEnduringAccessToken
                ? Option.Some(tokenStore.AccessToken)
                : Option.None;
        }

        public async Task<Option<SecureString>> RetrieveAccessTokenSilentlyAsync()
        {
            return IsUserSignedIn && await authenticationTokensRefresher.RefreshAsync().ConfigureAwait(false) && tokenStore.HasEnduringAccessToken
                ? Option.Some(tokenStore.AccessToken)
                : Option.None;
        }

        /// <summary>
        /// Signs in with the stored tokens only; no sign-in dialog is requested.
        /// </summary>
        public async Task<bool> SignInUsingStoredTokensAsync()
        {
            // Unlike SignInAsync, success raises UserSignedIn through OnUserSignedIn. Failure
            // leaves the flag alone and raises no event.
            var result = await authenticationTokensRefresher.RefreshAsync().ConfigureAwait(false);
            if (result)
                OnUserSignedIn();
            return result;
        }

        public void SignOut()
        {
            // UserSigningOut fires while the tokens are still stored. UserSignedOut fires after
            // the store is cleared and the flag is false.
            UserSigningOut?.Invoke();
            tokenStore.ClearCredentials();
            IsUserSignedIn = false;

            var handler = UserSignedOut;
            if (handler != null)
            {
                handler();
            }
        }

        public void OnUserSignedIn()
        {
            IsUserSignedIn = true;

            var handler = UserSignedIn;
            if (handler != null)
            {
                handler();
            }
        }

        public event Action UserSignedIn;
        public event Action UserSigningOut;
        public event Action UserSignedOut;

        public event Action<bool> SignInRequested;

        /// <summary>
        /// Parses the stored ID token's text as a JSON object and converts the named claim to T. A
        /// missing claim makes GetValue return null, so ToObject throws. That failure, and any
        /// parse or conversion failure, is logged and rethrown as NotSignedInException with the
        /// original exception inside.
        /// </summary>
        private Option<T> GetValueFromIDToken<T>(string key)
        {
            if (!IsUserSignedIn)
            {
                LoggerUtil.Error(logger, "The user info cannot be retrieved when the user is not signed in");
                throw new NotSignedInException("No user is signed in");
            }

            try
            {
                return JObject.Parse(tokenStore.IdToken.ToUnsecuredString())
                    .GetValue(key).ToObject<T>();
            }
            catch (Exception ex)
            {
                LoggerUtil.ErrorException(logger, "Id token cannot be read", ex);
                throw new NotSignedInException("Id token cannot be read", ex);
            }
        }
    }

    /// <summary>
    /// Hidden command-line option that takes a value. TokenStore parses it as an integer number of
    /// seconds after which the access token no longer counts as enduring.
    /// </summary>
    [Service]
    public class ShortenAccessTokenLifetimeOption : IOptionDefinition
    {
        public string Name
        {
            get { return "shorten-access-token-lifetime"; }
        }

        public string Description
        {
            get { return "Shorten the time the access token is valid (in seconds)"; }
        }

        public bool TakesValue
        {
            get { return true; }
        }

        public bool IsHidden => true;
    }
}
