/*
 * Chooses between the signed-in user's token and the service-issued token. The user token is tried
 * first only when a user is signed in and fallback is not requested; an empty user token falls
 * through to the service token. This factory creates both managers itself, so the service token
 * cache lasts as long as the factory.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    [Service]
    public class TokenManagerFactory : ITokenManagerFactory
    {
        private readonly ITokenManager oktaTokenManager;
        private readonly ITokenManager mxId3TokenManager;
        private readonly ISignInManager signInManager;

        public TokenManagerFactory(ISignInManager _signInManager, IOktaTokenManagerOptions oktaTokenManagerOptions, IHttpClientFactory httpClientFactory)
        {
            signInManager = _signInManager;
            oktaTokenManager = new OktaTokenManagerProService(oktaTokenManagerOptions, httpClientFactory);
            mxId3TokenManager = new MxId3TokenManager(_signInManager);
        }

        public async Task<string> GetTokenAsync(bool fallbackToBasicAuth)
        {
            if (signInManager.IsUserSignedIn && !fallbackToBasicAuth)
            {
                var authToken = await mxId3TokenManager.GetTokenAsync();

                if (!string.IsNullOrEmpty(authToken))
                {
                    return authToken;
                }
            }

            return await oktaTokenManager.GetTokenAsync();
        }
    }
}
