/*
 * Hands out the current access token by asking the injected sign-in manager for it, with no
 * caching or change to the value.
 */
using System.Security;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    internal class AccessTokenProvider : IAccessTokenProvider
    {
        private readonly ISignInManager signInManager;

        public AccessTokenProvider(ISignInManager signInManager)
        {
            this.signInManager = signInManager;
        }

        /// <summary>
        /// Each call asks the sign-in manager again; an empty Option is returned as is.
        /// </summary>
        public Option<SecureString> GetAccessToken() => signInManager.RetrieveAccessToken();
    }
}
