using Zenranix.Modeler.Utility;
using System;
using System.Security;
using System.Threading.Tasks;
using Zenranix.Common;

namespace Zenranix.Modeler.UserManagement
{
    /// <summary>
    /// Token getters return Option rather than null. The plain variants may open a sign-in window,
    /// while the Silently variants return None instead. Of the sign-in calls, only SignIn is
    /// documented as GUI-thread only. IsUserSignedIn can be false even after a sign-in when the
    /// tokens are not yet due for refresh. Code that needs a token without user interaction must
    /// use a Silently variant.
    /// </summary>
    public interface ISignInManager
    {
        /// <summary>
        /// OnUserSignedIn is the entry point for signalling a completed sign-in, and it should be
        /// called only from within the SigningIn page.
        /// </summary>
        event Action UserSignedIn;

        /// <summary>
        /// UserSigningOut and UserSignedOut are separate events, so handlers can act before and
        /// after SignOut.
        /// </summary>
        event Action UserSigningOut;

        event Action UserSignedOut;

        /// <summary>
        /// Raised with a bool argument. Subscribers should not assume it is the SignIn isAutoSignIn
        /// flag unless an implementation passes that.
        /// </summary>
        event Action<bool> SignInRequested;

        #nullable enable annotations
        /// <summary>
        /// Gets a value indicating whether the user signed in. (false if not or enough time hasn't passed to refresh the auth-tokens)
        /// </summary>
        bool IsUserSignedIn { get; }

        /// <summary>
        /// Gets the user name as defined in the access token.
        /// </summary>
        Option<string> RetrieveUserName();

        /// <summary>
        /// Gets the user ID.
        /// </summary>
        Option<string> RetrieveUserID();

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        Option<MxUserProfile> RetrieveUserProfile();

        /// <summary>
        /// Gets a valid access token. A sign in will be triggered if there is no valid token.
        /// </summary>
        Option<SecureString> RetrieveAccessToken();

        /// <summary>
        /// Gets a valid access token asynchronously. A sign in will be triggered if there is no valid token.
        /// </summary>
        Task<Option<SecureString>> RetrieveAccessTokenAsync();

        /// <summary>
        /// Gets a valid access token without opening a sign in window. If there isn't a valid token <code>None</code> will be returned.
        /// </summary>
        Option<SecureString> RetrieveAccessTokenSilently();

        /// <summary>
        /// Gets a valid access token without opening a sign in window asynchronously. If there isn't a valid token <code>None</code> will be returned.
        /// </summary>
        Task<Option<SecureString>> RetrieveAccessTokenSilentlyAsync();

        /// <summary>
        /// Signs in the user. If this method returns <code>true</code> the user signed in successfully.
        /// This method can only be called from GUI thread.
        /// </summary>
        /// <param name="isAutoSignIn"> if the signIn is triggered by a trusted component </param>
        bool SignIn(bool isAutoSignIn = false);

        /// <summary>
        /// Signs in the user. If this method returns <code>true</code> the user signed in successfully.
        /// </summary>
        /// <param name="isAutoSignIn"> if the signIn is triggered by a trusted component </param>
        Task<bool> SignInAsync(bool isAutoSignIn = false);

        /// <summary>
        /// Attempts to sign in using stored enduring access tokens if they exist
        /// </summary>
        Task<bool> SignInUsingStoredTokensAsync();

        /// <summary>
        /// Signs out the user.
        /// </summary>
        void SignOut();

        #nullable restore annotations

        /// <summary>
        /// This event should only be triggered from within the SigningIn page
        /// </summary>
        void OnUserSignedIn();
    }
}
