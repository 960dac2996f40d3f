/*
 * Reports whether a directory is a Git repository and records the check in an analytics scope
 * tagged with the Git CLI client. The repository service's result is handed back to the caller
 * unchanged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Actions;

#nullable enable

[Service]
internal class GitCheckDirectoryAction : IGitCheckDirectoryAction
{
    private readonly IGitRepositoryService gitRepositoryService;
    private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;

    public GitCheckDirectoryAction(IGitRepositoryService gitRepositoryService,
        IGitVersionControlAnalyticsScopeFactory analyticScopeFactory)
    {
        this.gitRepositoryService = gitRepositoryService;
        this.analyticScopeFactory = analyticScopeFactory;
    }

    public Result<Nothing, VersionControlError> Execute(string directoryPath)
    {
        var scope =
            this.analyticScopeFactory.OpenCheckDirectoryActionScope(GitVersionControlClient.GitCLI);

        // The scope is opened before the check and receives the same result object, ok or error,
        // that is returned, so the analytics record and the return value match.
        Result<Nothing, VersionControlError> result = this.gitRepositoryService.IsGitRepository(directoryPath);
        scope.Accept(result);
        return result;
    }
}
