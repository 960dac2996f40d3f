/*
 * Supplies the access token by delegating to the injected sign-in manager and returns its Option
 * unchanged, so callers handle the case where no token is present.
 */
using System.Security;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
	[Zenranix.Modeler.Utility.ServiceAttribute]
	internal class AccessTokenProvider : IAccessTokenProvider
	{
		private readonly ISignInManager signInManager;

		public AccessTokenProvider(ISignInManager signInManager) => this.signInManager = signInManager;

		public Option<SecureString> GetAccessToken() => this.signInManager.RetrieveAccessToken();
	}
}
