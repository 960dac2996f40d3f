/*
 * Checks out either a branch or a specific commit hash in a working directory, returning a
 * GitCheckoutResult or an error. The local clone flow reads the checked-out branch from that
 * result and treats null as a failure.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitCheckoutAction
    {
        Result<GitCheckoutResult, VersionControlError> Execute(string workingDirectory, IGitBranch branch);
        Result<GitCheckoutResult, VersionControlError> Execute(string workingDirectory, HashRevision hashRevision);
    }
}
