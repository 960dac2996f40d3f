/*
 * Checks out either a branch or a specific commit in a working directory by delegating to the
 * repository service. Both public overloads reduce their argument to a plain string, the branch
 * name or the commit hash. Each then goes through the single private overload, so the service's
 * result, success or VersionControlError, reaches the caller unchanged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;

namespace Zenranix.Modeler.VersionControl.Actions.Git
{
    [Service]
    internal class GitCheckoutAction : IGitCheckoutAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitCheckoutAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<GitCheckoutResult, VersionControlError> Execute(string workingDirectory, IGitBranch branch)
        {
            // Only the branch name is used; the rest of the branch object is ignored.
            return Execute(workingDirectory, branch.Name);
        }

        public Result<GitCheckoutResult, VersionControlError> Execute(string workingDirectory, HashRevision hashRevision)
        {
            // The hash string is passed where a branch name would go, so the service receives a
            // commit id as the checkout target.
            return Execute(workingDirectory, hashRevision.Hash);
        }

        private Result<GitCheckoutResult, VersionControlError> Execute(string workingDirectory, string branchSpec)
        {
            return gitRepositoryService.Checkout(workingDirectory, branchSpec);
        }
    }
}
