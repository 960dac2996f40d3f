/*
 * Prepares a merge state for a project, either from a given remote repository and branch line or
 * interactively for a merge type, and wraps it in a Result.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public interface IMergeStatePreparer
    {
        Result<IMergeState> PrepareRevMergeState(Core.IProject project, IRemoteRepository repository, IRevLine branch);
        Result<IMergeState> PrepareRevMergeStateInteractively(Core.IProject project, MergeType mergeType);
    }
}
