/*
 * Supplies app store credentials from the sign-in manager, returning a user only when someone is
 * signed in and both the user name and the access token are available.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreIntegration
{
    [Service]
    internal class AppStoreUserProvider : IAppStoreUserProvider
    {
        private readonly ISignInManager signInManager;

        public AppStoreUserProvider(ISignInManager signInManager)
        {
            this.signInManager = signInManager;
        }

        public Option<AppStoreUser> GetAppStoreUser()
        {
            if (!this.signInManager.IsUserSignedIn)
            {
                return Option.None;
            }

            Option<string> userName = this.signInManager.RetrieveUserName();
            Option<SecureString> accessToken = this.signInManager.RetrieveAccessToken();
            // Either value missing yields None rather than a user with partial credentials.
            if (!userName.HasValue || !accessToken.HasValue)
            {
                return Option.None;
            }

            return Option.Some(new AppStoreUser(userName.Value, accessToken.Value));
        }
    }
}
