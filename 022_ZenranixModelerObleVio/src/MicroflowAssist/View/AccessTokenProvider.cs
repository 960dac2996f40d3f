/*
 * Supplies the signed-in user's access token to the assist service code by passing each request
 * straight to the injected sign-in manager.
 */
using System.Security;
using Zenranix.Common;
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
		/// Returns an option, so callers must handle the case where no token is available.
		/// </summary>
		public Option<SecureString> GetAccessToken()
		{
			return signInManager.RetrieveAccessToken();
		}
	}
}
