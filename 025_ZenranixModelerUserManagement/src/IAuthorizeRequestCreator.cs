namespace Zenranix.Modeler.UserManagement
{
    /// <summary>
    /// Builds the authorize request for one PKCE challenge and state.
    /// </summary>
    public interface IAuthorizeRequestCreator
    {
        AuthorizeRequest Create(string clientId, string codeChallenge, string state, OpenIdConfig config);
    }
}
