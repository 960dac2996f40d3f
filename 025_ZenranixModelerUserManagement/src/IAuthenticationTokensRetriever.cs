/*
 * Contract for turning a completed retrieve context into stored tokens and reporting success.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.UserManagement
{
    internal interface IAuthenticationTokensRetriever
    {
        bool RetrieveAndStoreTokens([NotNull] SsoRetrieveContext ssoRetrieveContext);
    }
}
