using System.Security;
using System.Threading.Tasks;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The signed-in user's name and access token for extensions, from the IDE's sign-in; with no
    /// user signed in there are no credentials unless the extension asks the user to sign in.
    /// </summary>
    [Service]
    public class UserAuthenticationService : IUserAuthenticationService
    {
        private readonly ISignInManager signInManager;

        public UserAuthenticationService(ISignInManager signInManager)
        {
            this.signInManager = signInManager;
        }

        public async Task<(string UserName, SecureString Password)?> RetrieveCredentialsOrSignInAsync()
        {
            if (!signInManager.IsUserSignedIn && !await signInManager.SignInAsync())
            {
                return null;
            }

            return await TryRetrieveCredentialsAsync();
        }

        public async Task<(string UserName, SecureString Password)?> TryRetrieveCredentialsAsync()
        {
            if (!TryRetrieveUserName(out var userName))
            {
                return null;
            }

            var accessToken = await signInManager.RetrieveAccessTokenAsync();
            if (!accessToken.HasValue)
            {
                return null;
            }

            return (userName, accessToken.Value);
        }

        public bool TryRetrieveUserName(out string userName)
        {
            var name = signInManager.IsUserSignedIn ? signInManager.RetrieveUserName() : Option.None;
            userName = name.HasValue ? name.Value : null;
            return name.HasValue;
        }
    }
}
