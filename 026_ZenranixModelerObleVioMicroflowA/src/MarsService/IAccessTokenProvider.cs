/*
 * Contract for getting an access token as an optional SecureString.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public interface IAccessTokenProvider
    {
        Option<SecureString> GetAccessToken();
    }
}
