/*
 * Error for being offline. Both constructors use the offline resource message. The second adds
 * details supplied by the caller, and the first leaves them out.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class NetworkConnectionError : VersionControlError
    {
        public NetworkConnectionError() : base(Properties.Resources.OfflineError)
        {
        }

        public NetworkConnectionError(string errorDetails) : base(Properties.Resources.OfflineError, errorDetails)
        {
        }
    }
}
