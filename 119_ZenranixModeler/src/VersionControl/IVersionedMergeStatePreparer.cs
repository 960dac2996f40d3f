/*
 * Prepares merge states for one version control system, named by its VersionControlSystem
 * property. It returns a Result for a given branch line, or creates a state directly for a merge
 * type with an optional merge branch.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    [RegisterAll]
    public interface IVersionedMergeStatePreparer
    {
        Core.VersionControl.VersionControlSystem VersionControlSystem { get; }
        Result<Core.VersionControl.IMergeState> PrepareRevMergeState(Core.IProject project, IRemoteRepository repository, IRevLine branch);
        Core.VersionControl.IMergeState CreateMergeState(Core.IProject project, Core.VersionControl.MergeType mergeType, IRemoteRepository repository, Option<IRevLine> mergeBranch);
    }
}
