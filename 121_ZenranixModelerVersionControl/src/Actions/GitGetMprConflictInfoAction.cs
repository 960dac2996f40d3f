/*
 * Looks up conflict information for the project file through the repository service and returns it
 * as an option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitGetMprConflictInfoAction : IGitGetMprConflictInfoAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetMprConflictInfoAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Option<MprConflictInfo> Execute(string projectFilePath)
        {
            var result = gitRepositoryService.GetMprConflicts(projectFilePath);
            // An error result and a successful null both collapse to None. The error detail is not
            // passed on to the caller.
            if (!result.IsOk(out var conflictInfo) || conflictInfo == null)
            {
                return (Option<MprConflictInfo>)Option.None;
            }

            return conflictInfo;
        }
    }
}
