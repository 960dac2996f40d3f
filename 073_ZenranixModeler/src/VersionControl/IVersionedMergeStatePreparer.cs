/*
 * Declares, for each version control system, preparing a merge state for a project's branch in a
 * repository, and creating one for a given merge type with an optional merge branch. RegisterAll
 * marks implementations for automatic registration.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    [RegisterAll]
    public interface IVersionedMergeStatePreparer
    {
        IVersionControlSystem VersionControlSystem { get; }
        Result<IMergeState> PrepareRevMergeState(IProject project, IRemoteRepository repository, ILocalGitBranch branch);
        IMergeState CreateMergeState(Core.IProject project, MergeType mergeType, IRemoteRepository repository, Option<ILocalGitBranch> mergeBranch);
    }
}
