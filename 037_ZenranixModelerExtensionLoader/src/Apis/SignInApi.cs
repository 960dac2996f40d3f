/*
 * Gives extensions the current user name and access token, and a way to trigger sign-in, by
 * delegating to the sign-in manager. Every public call goes through TryRetrieveSigninInfo, which
 * builds its result only while a user is signed in. When no user is signed in, each call returns
 * false and sets its out value to null.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extension.Interactive;
using Zenranix.Modeler.UserManagement;
using System;
using System.Security;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    internal class SignInApi : ISignIn
    {
        private readonly ISignInManager signinManager;

        public SignInApi(ISignInManager signinManager)
        {
            this.signinManager = signinManager;
        }

        /// <summary>
        /// Holds the user name and token read when it is created, plus a delegate that performs the
        /// manager's sign-in later.
        /// </summary>
        private class SigninInfo
        {
            private readonly Func<bool> signIn;

            public SigninInfo(string userName, SecureString accessToken, Func<bool> signIn)
            {
                this.signIn = signIn;
                this.UserName = userName;
                this.AccessToken = accessToken;
            }

            public bool SignIn()
            {
                return this.signIn.Invoke();
            }

            public string UserName { get; }
            public SecureString AccessToken { get; }
        }

        private bool TryRetrieveSigninInfo(out SigninInfo result)
        {
            if (this.signinManager.IsUserSignedIn)
            {
                // Calls .Value on both retrieved results, relying on them holding values whenever
                // IsUserSignedIn is true.
                result = new SigninInfo(this.signinManager.RetrieveUserName().Value, this.signinManager.RetrieveAccessToken().Value, () => this.signinManager.SignIn());
                return true;
            }
            result = null;
            return false;
        }

        public bool TryRetrieveAccessToken(out SecureString accessToken)
        {
            accessToken = null;
            if (TryRetrieveSigninInfo(out var signinInfo))
            {
                accessToken = signinInfo.AccessToken;
                return true;
            }
            return false;
        }

        public bool SignIn()
        {
            // Short-circuits: the manager's SignIn runs only when a user is already signed in, and
            // otherwise the result is false.
            return TryRetrieveSigninInfo(out var signinInfo) && signinInfo.SignIn();
        }

        public bool TryRetrieveUserName(out string userName)
        {
            userName = null;
            if (TryRetrieveSigninInfo(out var signinInfo))
            {
                userName = signinInfo.UserName;
                return true;
            }
            return false;
        }
    }
}
