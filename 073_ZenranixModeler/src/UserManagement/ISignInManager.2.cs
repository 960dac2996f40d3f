/*
 * Manages the signed-in user. It raises events on sign-in, sign-out and sign-in requests. It
 * returns the user name, ID, profile and access token as Option values that may be empty, so
 * callers must handle the no-user case. Sign-in and token retrieval each come in a blocking form
 * and an async form.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.SSOLibrary;
using Zenranix.StudioPro.ExtensionsAPI.UI.DependencyInjection;
using Zenranix.StudioPro.ExtensionsAPI.UI.Service;
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
    public interface ISignInManager
    {
        event Action UserSignedIn;
        event Action UserSignedOut;
        event Action SignInRequested;

        bool IsUserSignedIn { get; }
        Option<string> RetrieveUserName();
        Option<string> RetrieveUserID();
        Option<MxUserProfile> RetrieveUserProfile();
        /// <summary>
        /// The token is a SecureString inside an Option, so an empty result must be checked before
        /// use.
        /// </summary>
        Option<SecureString> RetrieveAccessToken();
        Task<Option<SecureString>> RetrieveAccessTokenAsync();
        bool SignIn();
        Task<bool> SignInAsync();
        void SignOut();
        void OnUserSignedIn();
    }

}
