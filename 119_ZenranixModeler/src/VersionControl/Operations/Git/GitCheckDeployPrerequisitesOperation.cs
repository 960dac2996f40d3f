/*
 * Reports, for a Git working copy, whether it has commits not yet pushed and whether it has
 * uncommitted changes, for use before a deploy. Execute opens the repository, asks the injected
 * status action for a set of status flags, and turns two of those flags into a
 * DeployPrerequisitesResult. An error from the status action is passed on unchanged.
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

namespace Zenranix.Modeler.VersionControl.Operations.Git {

    [Service]
    internal class GitCheckDeployPrerequisitesOperation : ICheckDeployPrerequisitesOperation {

        public Result<DeployPrerequisitesResult, VersionControlError> Execute(string projectDirectory) {
            using (var repository = new Repository(projectDirectory)) {
                var repoStatus = gitCheckRepoStatusAction.Execute(repository);

                if (repoStatus.IsError(out var err)) {
                    return NewResult.Error(err);
                }

                // HasFlag tests a single bit, so both values can be true at once, and any other
                // status bits are ignored here.
                var hasOutgoingCommits = repoStatus.OkValue.HasFlag(GitRepositoryStatus.OutgoingCommits);
                var hasUncommittedChanges = repoStatus.OkValue.HasFlag(GitRepositoryStatus.UncommittedChanges);
                return NewResult.Ok(new DeployPrerequisitesResult(hasOutgoingCommits, hasUncommittedChanges));
            }
        }

        public (Type, VersionControlSystem) Signature => 
            (typeof(ICheckDeployPrerequisitesOperation), VersionControlSystem.Git);

        private readonly IGitCheckRepoStatusAction gitCheckRepoStatusAction;

        public GitCheckDeployPrerequisitesOperation(IGitCheckRepoStatusAction gitCheckRepoStatusAction) {
            this.gitCheckRepoStatusAction = gitCheckRepoStatusAction;
        }
    }
}
