/*
 * Builds GitMergeState objects for Git merges. A revision merge is always reported as successful
 * and carries MergeType.GetRevision and the chosen branch.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    internal class GitMergeStatePreparer : IVersionedMergeStatePreparer
    {
        private readonly IVersionControlManager versionControlManager;

        public GitMergeStatePreparer(IVersionControlManager versionControlManager)
        {
            this.versionControlManager = versionControlManager;
        }

        /// <summary>
        /// Identifies this preparer as the one used for Git repositories.
        /// </summary>
        public VersionControlSystem VersionControlSystem => VersionControlSystem.Git;

        /// <summary>
        /// Wraps CreateMergeState in a successful Result; no failure path exists here.
        /// </summary>
        public Result<IMergeState> PrepareRevMergeState(IProject project, IRemoteRepository repository, IRevLine branch)
        {
            return Result.Success<IMergeState>(
                this.CreateMergeState(project, MergeType.GetRevision, repository, Option.Some(branch))
            );
        }

        public IMergeState CreateMergeState(
            IProject project,
            MergeType mergeType,
            IRemoteRepository repository,
            Option<IRevLine> mergeBranch)
        {
            // Branch is assigned only when a branch is given; otherwise it keeps whatever default
            // GitMergeState provides.
            return !mergeBranch.HasValue
                ? new GitMergeState(project, mergeType, repository)
                : new GitMergeState(project, mergeType, repository)
                      {
                          Branch = mergeBranch.Value,
                      };
        }
    }
}
