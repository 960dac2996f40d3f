/*
 * Merges a named local branch into the Git repository at the project directory. Execute opens the
 * repository and loads the author identity through the settings manager, which may prompt the
 * user. It then finds the branch and hands the merge to the merge action. The exception handler
 * turns LibGit2Sharp failures into version control errors, and the repository is disposed on every
 * return path.
 */
using System;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git {
    [Service]
    internal class GitMergeBranchOperation : IMergeBranchOperation {
        private readonly IGitMergeAction mergeAction;
        private readonly IGitSettingsManager gitSettingsManager;
        private readonly IGitExceptionHandler gitExceptionHandler;

        private readonly IGitVersionControlSystem system;

        public GitMergeBranchOperation(IGitMergeAction mergeAction, IGitSettingsManager gitSettingsManager, IGitExceptionHandler gitExceptionHandler, IGitVersionControlSystem system) {
            this.system = system;
            this.mergeAction = mergeAction;
            this.gitSettingsManager = gitSettingsManager;
            this.gitExceptionHandler = gitExceptionHandler;
        }

        public Result<Nothing, VersionControlError> Execute(MergeBranchRequest mergeRequest) {
            using (var repository = new Repository(mergeRequest.State.ProjectDirectory)) {
                var settingsResult = this.gitSettingsManager.LoadInteractive(repository);
                // A signature needs a name and email, so a failed or cancelled settings load ends
                // the merge before the repository is changed.
                if (settingsResult.IsError(out var settingsError)) { return NewResult.Error(settingsError); }

                var identity = new Identity(settingsResult.OkValue.Username, settingsResult.OkValue.Email);

                try {
                    // Only local branches can match: a RevLine named "feature" is looked up as
                    // "refs/heads/feature", so remote-tracking refs are never selected.
                    var targetBranch = repository.Branches.FirstOrDefault(x => x.CanonicalName == "refs/heads/" + mergeRequest.RevLine.Name);
                    if (targetBranch == null) {
                        return NewResult.Error(new VersionControlError("Target merge branch was not found."));
                    }

                    // The merge commit is stamped with the configured identity and the current
                    // local time.
                    var signature = new Signature(identity, System.DateTimeOffset.Now);
                    // NoFastForward is passed so the merge is not carried out by just moving the
                    // branch pointer forward.
                    var mergeResult = this.mergeAction.Merge(repository, targetBranch, signature, FastForwardStrategy.NoFastForward);

                    // Conflicts do not count as a failure. The state is marked as having a
                    // conflicted project file and the conflicted MPR files are saved, and Ok is
                    // still returned.
                    if (mergeResult.Status == MergeStatus.Conflicts) {
                        mergeRequest.State.SetIsProjectFileConflicted(true);
                        this.mergeAction.SaveConflictedMprFiles(repository, mergeRequest.State);
                    }
                    return NewResult.Ok();
                } catch (LibGit2SharpException e) {
                    return NewResult.Error(this.gitExceptionHandler.HandleException(e, "Failed to merge changes"));
                }
            }
        }

        /// <summary>
        /// Pairs the merge operation interface with the injected Git system instance.
        /// </summary>
        public (Type, Api.IVersionControlSystem) Signature => (typeof(IMergeBranchOperation), system);
    }
}
