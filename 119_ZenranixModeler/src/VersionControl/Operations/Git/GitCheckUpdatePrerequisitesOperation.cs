/*
 * Decides whether a Git working copy needs an update and whether it may take one. Execute opens
 * the repository, reads the status flags from the injected status action, and passes any status
 * error on unchanged.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git {

    [Service]
    internal class GitCheckUpdatePrerequisitesOperation : ICheckUpdatePrerequisitesOperation {

        public Result<UpdatePrerequisitesCheckResult, VersionControlError> Execute(string projectDirectory) {
            using (var repository = new Repository(projectDirectory)) {
                var repoStatus = gitCheckStatusAction.Execute(repository);

                if (repoStatus.IsError(out var err)) {
                    return NewResult.Error(err);
                }

                // With no incoming commits there is nothing to pull, so the answer is false even
                // when uncommitted changes exist. The uncommitted-changes check below is reached
                // only when incoming commits are present.
                if (!repoStatus.OkValue.HasFlag(GitRepositoryStatus.IncomingCommits)) {
                    return NewResult.Ok(new UpdatePrerequisitesCheckResult(false));
                }

                // Incoming commits combined with local uncommitted changes give an error rather
                // than a false result, so the caller is stopped instead of quietly skipping the
                // update.
                if (repoStatus.OkValue.HasFlag(GitRepositoryStatus.UncommittedChanges)) {
                    return NewResult.Error(new VersionControlError(
                        Properties.Resources.UncommittedChangesWhenUpdatingError));
                }

                // Incoming commits on a working copy with no uncommitted changes means an update
                // is needed.
                return NewResult.Ok(new UpdatePrerequisitesCheckResult(true));
            }
        }

        public (Type, VersionControlSystem) Signature => 
            (typeof(ICheckUpdatePrerequisitesOperation), VersionControlSystem.Git);

        private readonly IGitCheckRepoStatusAction gitCheckStatusAction;

        public GitCheckUpdatePrerequisitesOperation(IGitCheckRepoStatusAction gitCheckStatusAction) {
            this.gitCheckStatusAction = gitCheckStatusAction;
        }

    }
}
