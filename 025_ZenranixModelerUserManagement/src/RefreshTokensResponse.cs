/*
 * Immutable outcome of a token refresh, fixed in the constructor: both tokens, the expiry as an
 * integer, and a status that tells success and failure apart from None.
 */
using System.Security;

namespace Zenranix.Modeler.UserManagement
{
    internal class RefreshTokensResponse
    {
        public RefreshTokensResponse(SecureString accessToken, SecureString idToken, int expiresIn, RefreshStatus status)
        {
            AccessToken = accessToken;
            IdToken = idToken;
            ExpiresIn = expiresIn;
            Status = status;
        }

        public SecureString AccessToken { get; }
        public SecureString IdToken { get; }
        public int ExpiresIn { get; }
        public RefreshStatus Status { get; }
    }

    internal enum RefreshStatus
    {
        Success,
        Failure,
        None
    }
}
