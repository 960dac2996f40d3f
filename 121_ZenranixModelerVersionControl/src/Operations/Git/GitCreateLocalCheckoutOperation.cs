/*
 * Resolves a project file into a local Git checkout and describes it as a repository plus branch.
 * Execute and ExecuteForRebase share Checkout, differing only in the repository-service call it
 * makes. Both tell the service whether the project is a Sprintr project, and both turn error
 * results and thrown exceptions into error results.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Extensions;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    class GitCreateLocalCheckoutOperation(
        ISprintrProjectManager sprintrProjectManager,
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService)
        : ICreateLocalCheckoutOperation
    {
        public (Type, IVersionControlSystem) Signature { get; } =
            (typeof(ICreateLocalCheckoutOperation), system);

        /// <summary>
        /// Normal checkout; ExecuteForRebase below uses the rebase variant of the service call.
        /// </summary>
        public Result<LocalCheckoutResult, VersionControlError> Execute(string projectFilePath)
            => Checkout(projectFilePath, forRebase: false);

        public Result<LocalCheckoutResult, VersionControlError> ExecuteForRebase(string projectFilePath)
            => Checkout(projectFilePath, forRebase: true);

        private Result<LocalCheckoutResult, VersionControlError> Checkout(string projectFilePath, bool forRebase)
        {
            try
            {
                // This result is only forwarded to the service call below.
                var shouldBeSprintrProject = sprintrProjectManager.IsSprintrProject(projectFilePath);

                var workingLocalCheckoutResult = forRebase
                    ? gitRepositoryService.GetLocalCheckoutForRebase(projectFilePath, shouldBeSprintrProject)
                    : gitRepositoryService.GetLocalCheckout(projectFilePath, shouldBeSprintrProject);

                if (workingLocalCheckoutResult.IsError(out var error))
                {
                    return error.AsResultOf("create local checkout");
                }

                var branch = workingLocalCheckoutResult.OkValue.Branch;

                // The remote URL must parse as an absolute Uri; a malformed value throws and ends
                // up in the catch below.
                return NewResult.Ok(
                    new LocalCheckoutResult(
                        new GitRepository(system, new Uri(workingLocalCheckoutResult.OkValue.RemoteUrl)),
                        branch)
                );
            }
            catch (Exception e)
            {
                // Any exception, including ones from the service or the Sprintr check, becomes a
                // VersionControlError instead of escaping.
                return NewResult.Error(new VersionControlError(e));
            }
        }
    }
}
