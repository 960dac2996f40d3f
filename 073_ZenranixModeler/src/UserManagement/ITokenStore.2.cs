/*
 * Holds the access, refresh and ID tokens as SecureString values. StoreCredentials saves all three
 * together with an expiresIn integer, and ClearCredentials removes them.
 */
using System.Security;
using System.Security.Cryptography;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.UserManagement
{
    public interface ITokenStore
    {
        SecureString AccessToken { get; }
        SecureString RefreshToken { get; }
        SecureString IdToken { get; }
        
        /// <summary>
        /// A bool flag on the stored access token, separate from the token values themselves.
        /// </summary>
        bool HasEnduringAccessToken { get; }

        void StoreCredentials(SecureString accessToken, SecureString refreshToken, SecureString idToken, int expiresIn);
        void ClearCredentials();
    }
}
