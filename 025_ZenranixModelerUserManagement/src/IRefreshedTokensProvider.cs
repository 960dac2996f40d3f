/*
 * Contract for exchanging a refresh token for new tokens, either blocking or awaited; the returned
 * response's status reports the outcome.
 */
using System.Security;
using System.Threading.Tasks;
using Zenranix.Common;

namespace Zenranix.Modeler.UserManagement
{
    internal interface IRefreshedTokensProvider
    {
        RefreshTokensResponse RetrieveRefreshedTokens([NotNull] SecureString refreshToken);
        Task<RefreshTokensResponse> RetrieveRefreshedTokensAsync([NotNull] SecureString refreshToken);
    }
}
