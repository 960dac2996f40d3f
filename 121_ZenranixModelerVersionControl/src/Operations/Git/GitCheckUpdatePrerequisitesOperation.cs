/*
 * Decides whether an update can go ahead by asking a Git status action about the project directory
 * and turning the status flags it returns into an update prerequisites result. Any error from the
 * status action is passed through unchanged. Otherwise the result holds two booleans: whether the
 * remote is ahead and whether the histories have diverged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Git;
using System;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitCheckUpdatePrerequisitesOperation(IGitCheckRepoStatusAction gitCheckStatusAction,
        IGitVersionControlSystem system) : ICheckUpdatePrerequisitesOperation
    {
        private readonly IGitCheckRepoStatusAction gitCheckStatusAction = gitCheckStatusAction;

        private readonly IGitVersionControlSystem system = system;

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckUpdatePrerequisitesOperation), system);

        public Result<UpdatePrerequisitesCheckResult, VersionControlError> Execute(string projectDirectory)
        {
            Result<GitRepositorySynchronizationStatus, VersionControlError> result = gitCheckStatusAction.Execute(projectDirectory);
            if (result.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }

            // The status is a flag set, so both flags can be true at once. For example, a status
            // with RemoteAhead and Diverged both set yields (true, true), and any other flags are
            // ignored.
            return NewResult.Ok(new UpdatePrerequisitesCheckResult(
                result.OkValue.HasFlag(GitRepositorySynchronizationStatus.RemoteAhead),
                result.OkValue.HasFlag(GitRepositorySynchronizationStatus.Diverged)));
        }
    }
}
