/*
 * Reports the synchronization status of the Git repository in a working directory by passing the
 * call straight to the repository service, with no analytics scope and no change to the result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions;

#nullable enable

[Service]
internal class GitCheckRepoStatusAction : IGitCheckRepoStatusAction
{
    private readonly IGitRepositoryService gitRepositoryService;

    public GitCheckRepoStatusAction(IGitRepositoryService gitRepositoryService)
    {
        this.gitRepositoryService = gitRepositoryService;
    }

    public Result<GitRepositorySynchronizationStatus, VersionControlError> Execute(string workingDirectory)
    {
        return this.gitRepositoryService.CheckRepositoryStatus(workingDirectory);
    }
}
