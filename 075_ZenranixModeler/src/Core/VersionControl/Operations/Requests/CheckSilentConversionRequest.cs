/*
 * Input for ICheckSilentConversionRequiredOperation: an optional tuple of the remote repository
 * and branch of the local checkout. The option may be empty, so the operation is handed no
 * repository or branch at all.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CheckSilentConversionRequest
    {
        public CheckSilentConversionRequest(
            Option<(IRemoteRepository RemoteRepository, IRevLine Branch)> localCheckout
        )
        {
            LocalCheckout = localCheckout;
        }

        public Option<(IRemoteRepository RemoteRepository, IRevLine Branch)> LocalCheckout { get; }
    }
}
