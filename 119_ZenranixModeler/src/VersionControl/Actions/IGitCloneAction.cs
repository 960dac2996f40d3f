/*
 * Clones a remote repository into a checkout directory and checks out the given branch line. It
 * returns Nothing on success, or a VersionControlError on failure.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core.Logging;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitCloneAction
    {
        Result<Nothing, VersionControlError> Execute(IRemoteRepository remoteRepository, IRevLine branchToCheckout, string checkoutDirectory);
    }
}
