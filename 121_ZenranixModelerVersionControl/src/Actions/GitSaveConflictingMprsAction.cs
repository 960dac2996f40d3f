/*
 * Writes out the conflicting versions of the project file through the repository service. It can
 * also record the project file's conflict information on a conflict-check state.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitSaveConflictingMprsAction : IGitSaveConflictingMprsAction
    {
        private IGitRepositoryService gitRepositoryService;
        private IGitGetMprConflictInfoAction gitGetMprConflictInfoAction;

        public GitSaveConflictingMprsAction(IGitRepositoryService gitRepositoryService, IGitGetMprConflictInfoAction gitGetMprConflictInfoAction)
        {
            this.gitRepositoryService = gitRepositoryService;
            this.gitGetMprConflictInfoAction = gitGetMprConflictInfoAction;
        }

        public Result<MergeSpecificFilePaths, VersionControlError> Execute(string projectFilePath, bool overwriteIfExist = false)
        {
            return gitRepositoryService.SaveConflictingMprs(projectFilePath, overwriteIfExist);
        }

        /// <summary>
        /// A failed save is mapped to this method's result type and returned before any conflict
        /// lookup. On success the returned paths are discarded.
        /// </summary>
        public Result<Nothing, VersionControlError> SaveConflictingMprFiles(ICheckConflictState state, bool overwriteIfExist = false)
        {
            var oursTheirsBasePaths = Execute(state.ProjectFilePath, overwriteIfExist);
            if (oursTheirsBasePaths.IsError)
            {
                return oursTheirsBasePaths.Map();
            }

            // Conflict information is looked up only for a conflicted project file. If the lookup
            // gives None, the state is left as it was and the method still returns Ok.
            if (state.IsProjectFileConflicted)
            {
                var conflictInfo = gitGetMprConflictInfoAction.Execute(state.ProjectFilePath);
                if (conflictInfo.HasValue)
                {
                    state.SetConflictedFilePaths(conflictInfo.Value);
                }
            }

            return NewResult.Ok();
        }
    }
}
