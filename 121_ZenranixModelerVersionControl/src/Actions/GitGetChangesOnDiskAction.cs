/*
 * Returns the file changes on disk for a project directory by delegating to the repository
 * service, which passes its list or error through unchanged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitGetChangesOnDiskAction : IGitGetChangesOnDiskAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetChangesOnDiskAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<IList<FileChange>, VersionControlError> Execute(string projectDirectory)
        {
            return gitRepositoryService.GetChangesOnDisk(projectDirectory);
        }
    }
}
