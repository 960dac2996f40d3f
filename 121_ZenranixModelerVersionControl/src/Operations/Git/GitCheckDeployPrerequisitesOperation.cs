/*
 * Decides whether a project is ready to deploy, based on how its Git repository stands against its
 * remote. It runs the repo status action on the project directory and returns any error unchanged.
 * Otherwise it reads two flags from the returned status and builds a DeployPrerequisitesResult
 * from them. Signature states which operation contract and which version control system the class
 * serves.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using ICheckDeployPrerequisitesOperation = Zenranix.Modeler.Core.VersionControl.Operations.ICheckDeployPrerequisitesOperation;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitCheckDeployPrerequisitesOperation : ICheckDeployPrerequisitesOperation, IVersionControlOperation
    {
        private readonly IGitCheckRepoStatusAction gitCheckRepoStatusAction;
        private readonly IGitVersionControlSystem system;

        public GitCheckDeployPrerequisitesOperation(IGitCheckRepoStatusAction gitCheckRepoStatusAction, IGitVersionControlSystem system)
        {
            this.system = system;
            this.gitCheckRepoStatusAction = gitCheckRepoStatusAction;
        }

        /// <summary>
        /// Signature pairs the delete-prerequisites contract type with the injected Git system, so
        /// a caller can select this class by both contract and system.
        /// </summary>
        public (Type, IVersionControlSystem) Signature => (typeof(ICheckDeployPrerequisitesOperation), system);
        public Result<DeployPrerequisitesResult, VersionControlError> Execute(string projectDirectory)
        {
            var statusResult = gitCheckRepoStatusAction.Execute(projectDirectory);

            // A failed status check stops here, and its error goes back to the caller as the
            // operation's error.
            if (statusResult.IsError(out var error))
            {
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(error);
            }

            // The status is tested as a set of flags, and Normal and RemoteAhead are checked
            // separately, so one status can set both booleans at once.
            var isNormal = statusResult.OkValue.HasFlag(GitRepositorySynchronizationStatus.Normal);
            var isRemoteAhead = statusResult.OkValue.HasFlag(GitRepositorySynchronizationStatus.RemoteAhead);

            var deployPrerequisitesResult = new DeployPrerequisitesResult(isNormal, isRemoteAhead);

            return Zenranix.Modeler.Utility.NewResult.Ok<DeployPrerequisitesResult>(deployPrerequisitesResult);
        }
    }
}
