/*
 * Token manager error with a message only; OktaTokenManager throws it on a 401 response.
 */
namespace Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions
{
    public class AuthenticationException: TokenManagerException
    {
        public AuthenticationException(string message): base(message)
        {
        }
    }
}
