using System;
using System.Security;

namespace Zenranix.Modeler.UserManagement
{
    public interface ITokenStore
    {
        #nullable enable annotations
        SecureString? AccessToken { get; }

        SecureString? RefreshToken { get; }

        SecureString? IdToken { get; }
        #nullable restore

        bool HasEnduringAccessToken { get; }
        
        /// <summary>
        /// This event is fired when we receive a new access token from the authentication server. We need this event to notify the client MicroflowIDE.
        /// If we sign in on the client side, the client will open a web-view and the client will be notified of the sign in process and information
        /// in <code>SignInManager.UserSignedIn</code>. But if we sign in on the server side via a refresh-token, we can't notify the client.
        /// </summary>
        event Action TokenRefreshed;

        /// <summary>
        /// Only the access token is required. The refresh and id tokens are nullable and may be
        /// absent.
        /// </summary>
        void StoreCredentials(SecureString accessToken, SecureString? refreshToken, SecureString? idToken, int expiresIn);

        /// <summary>
        /// After this, the nullable token properties can return null.
        /// </summary>
        void ClearCredentials();
    }
}
