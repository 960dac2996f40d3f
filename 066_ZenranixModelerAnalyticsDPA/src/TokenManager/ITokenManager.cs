/*
 * Supplies an access token string for authorizing analytics posts.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    public interface ITokenManager
    {
        Task<string> GetTokenAsync();
    }
}
