/*
 * Clones a remote repository into a checkout directory for the given branch, returning an empty
 * success or a VersionControlError. The progress tracker is optional and defaults to null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitCloneAction
    {
        Result<Nothing, VersionControlError> Execute(IRemoteRepository remoteRepository, IGitBranch branchToCheckout, string checkoutDirectory, IGitProgressTracker progressTracker = null);
    }
}
