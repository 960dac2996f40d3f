/*
 * Pushes a working directory's branches by delegating to the repository service. The optional ref
 * spec list and the result are passed through unchanged.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitPushAction : IGitPushAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitPushAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<Nothing, VersionControlError> Execute(string workingDirectory, Option<IReadOnlyList<string>> refSpec)
        {
            return gitRepositoryService.Push(workingDirectory, refSpec);
        }
    }
}
