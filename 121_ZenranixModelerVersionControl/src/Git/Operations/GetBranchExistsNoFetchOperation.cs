/*
 * Answers whether a named branch exists in a project's repository by checking local branches only,
 * so no remote fetch is made; the Signature pair ties this implementation to the injected git
 * version control system.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Operations
{
    [Service]
    internal class GetBranchExistsNoFetchOperation : IGetBranchExistsNoFetchOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GetBranchExistsNoFetchOperation(IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        /// <summary>
        /// The repository service result is passed through unchanged, so repository errors reach
        /// the caller as the error side of the Result.
        /// </summary>
        public Result<bool, VersionControlError> Execute(string projectDirectory, string branchName)
        {
            return gitRepositoryService.LocalBranchExists(projectDirectory, branchName);
        }

        public (System.Type, IVersionControlSystem) Signature =>
            (typeof(IGetBranchExistsNoFetchOperation), system);
    }
}
