/*
 * Resolves a conflict on a file by removing it from the repository directory and then staging that
 * path, using the repository service.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitResolveDeletedFileConflictAction : IGitResolveDeletedFileConflictAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitResolveDeletedFileConflictAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string relativeFilePath)
        {
            // The two steps run strictly in order. If removal fails, staging is never attempted
            // and the removal's error is returned.
            var removeResult = gitRepositoryService.RemoveFile(repositoryDirectory, relativeFilePath);
            if (!removeResult.IsOk)
            {
                return NewResult.Error(removeResult.ErrorValue);
            }

            var stageResult = gitRepositoryService.Stage(repositoryDirectory, relativeFilePath);
            if (!stageResult.IsOk)
            {
                return NewResult.Error(stageResult.ErrorValue);
            }

            return NewResult.Ok();
        }
    }
}
