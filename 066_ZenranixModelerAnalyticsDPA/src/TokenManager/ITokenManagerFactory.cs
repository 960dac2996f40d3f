/*
 * Picks a token source; true forces the service-issued token.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    public interface ITokenManagerFactory
    {
        Task<string> GetTokenAsync(bool fallbackToBasicAuth);
    }
}
