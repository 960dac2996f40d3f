using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitResolveFileConflictAction : IGitResolveFileConflictAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitResolveFileConflictAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        /// <summary>
        /// The resolution string is passed unread to Restore, which puts the chosen content into
        /// the file. The path is then staged. A failed restore returns at once without staging, and
        /// either step's error is passed through unchanged.
        /// </summary>
        public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string fileConflictResolution, string relativeFilePath)
        {
            var restoreResult = gitRepositoryService.Restore(repositoryDirectory, fileConflictResolution, relativeFilePath);
            if (!restoreResult.IsOk)
            {
                return NewResult.Error(restoreResult.ErrorValue);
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
