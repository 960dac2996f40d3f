/*
 * Merge merges a named branch in a working directory using the given signature and fast-forward
 * strategy, and reports a GitMergeStatus. Abort acts on a merge in that directory.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    public interface IGitMergeAction
    {
        Result<GitMergeStatus, VersionControlError> Merge(string workingDirectory, string branchName, GitSignature signature, GitFastForwardStrategy fastForwardStrategy);
        Result<Nothing, VersionControlError> Abort(string workingDirectory);
    }
}
