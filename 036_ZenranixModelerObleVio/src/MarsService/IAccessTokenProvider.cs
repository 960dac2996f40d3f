/*
 * Contract that returns an access token as a SecureString, or None when no token is available.
 */
using System.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public interface IAccessTokenProvider
    {
        Option<SecureString> GetAccessToken();
    }
}
