/*
 * Gets the signed-in user's access token silently from the sign-in manager and returns it as a
 * plain string, or an empty string when there is no token.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    internal class MxId3TokenManager : ITokenManager
    {
        private readonly ISignInManager signInManager;

        public MxId3TokenManager(ISignInManager _signInManager)
        {
            this.signInManager = _signInManager;
        }

        public async Task<string> GetTokenAsync()
        {
            return OptionUtil.ValueOrDefault(await signInManager.RetrieveAccessTokenSilentlyAsync())?.ToUnsecuredString() ?? string.Empty;
        }
    }
}
