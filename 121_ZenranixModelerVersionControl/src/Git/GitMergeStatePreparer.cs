/*
 * Creates Git merge states for a project and a remote repository, optionally tied to a branch that
 * is then merged as a whole.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    class GitMergeStatePreparer : IVersionedMergeStatePreparer
    {
        public GitMergeStatePreparer(IGitVersionControlSystem system)
        {
            VersionControlSystem = system;
        }

        /// <summary>
        /// The Git system given to the constructor, exposed under the general version-control
        /// interface.
        /// </summary>
        public IVersionControlSystem VersionControlSystem { get; }

        public Result<IMergeState> PrepareRevMergeState(IProject project, IRemoteRepository repository, ILocalGitBranch branch)
        {
            // Always succeeds, with a Normal merge of the given branch.
            return Result.Success(CreateMergeState(project, MergeType.Normal, repository, Zenranix.Modeler.Utility.Option.Some(branch)));
        }

        /// <summary>
        /// With a branch, the state records it and sets MergeEntireBranch. With none, both keep
        /// GitMergeState's own defaults. The mergeType is passed through unchanged either way.
        /// </summary>
        public IMergeState CreateMergeState(IProject project, MergeType mergeType, IRemoteRepository repository, Zenranix.Modeler.Utility.Option<ILocalGitBranch> mergeBranch)
        {
            var mergeState = new GitMergeState(project, mergeType, repository);
            if (mergeBranch.HasValue)
            {
                mergeState.Branch = mergeBranch.Value;
                mergeState.MergeEntireBranch = true;
            }
            return mergeState;
        }
    }
}
