namespace Zenranix.Modeler.UserManagement
{
    /// <summary>
    /// Builds the authorize request for one PKCE challenge and state.
    /// </summary>
    public interface IAuthorizeRequestCreator
    {
        AuthorizeRequest Create(string clientId, string codeChallenge, string state, OpenIdConfig config);

        /// <summary>
        /// The scheme of the redirect URI the authorize requests name, which the call back handler takes.
        /// </summary>
        string CallBackScheme { get; }
    }
}
