/*
 * Reports whether a project directory has local changes on disk, but only after confirming that
 * the current branch tracks a remote branch. The tracking check runs first. Only when it passes is
 * the on-disk changes action executed, and its list of changes is reduced to a boolean.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitHasLocalChangesOperation : IHasLocalChangesOperation
    {
        private readonly IGitGetChangesOnDiskAction getChangesOnDiskAction;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitHasLocalChangesOperation(
            IGitGetChangesOnDiskAction getChangesOnDiskAction,
            IGitVersionControlSystem system,
            IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.getChangesOnDiskAction = getChangesOnDiskAction;
        }

        public Result<bool, VersionControlError> Execute(string projectDirectory)
        {
            // A failed tracking lookup and a branch that tracks nothing both produce the same
            // NoRemoteTrackingBranchError. The lookup's own error is therefore not passed on, and
            // the on-disk check is skipped in both cases.
            if (!gitRepositoryService.IsCurrentBranchTracking(projectDirectory).IsOk(out var isTracking) ||
                !isTracking)
            {
                return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError(
                    "Failed to compare file changes. " + Zenranix.Modeler.VersionControl.Api.Properties.Resources.NoRemoteTrackingBranchError));
            }

            var changeOnDiskResult = getChangesOnDiskAction.Execute(projectDirectory);
            if (changeOnDiskResult.IsError(out var error))
            {
                // An error from the on-disk changes action is returned as it is, with no extra
                // context added.
                return NewResult.Error(error);
            }

            // Any() is true as soon as one change is reported. An empty change list yields false.
            return NewResult.Ok(changeOnDiskResult.OkValue.Any());
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IHasLocalChangesOperation), system);
    }
}
