/*
 * Cleans a working directory through the repository service, given the remote URI, and records the
 * outcome in an analytics scope tagged with the Git CLI client. The caller gets back the same ok
 * or error value the service produced.
 */
#nullable enable

using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Actions;

[Service]
internal class GitCleanAction : IGitCleanAction
{
    private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
    private readonly IGitRepositoryService gitRepositoryService;

    public GitCleanAction(
        IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
        IGitRepositoryService gitRepositoryService)
    {
        this.analyticScopeFactory = analyticScopeFactory;
        this.gitRepositoryService = gitRepositoryService;
    }

    public Result<Nothing, VersionControlError> Execute(Uri remoteUri, string workingDirectory)
    {
        var scope = this.analyticScopeFactory.OpenCleanActionScope(GitVersionControlClient.GitCLI);

        Result<Nothing, VersionControlError> cleanResult =
            this.gitRepositoryService.Clean(workingDirectory, remoteUri);

        // Success and failure are reported to the scope separately, and the failure report carries
        // the error value. In both branches the value is rewrapped through NewResult before it is
        // returned.
        if (cleanResult.IsOk)
        {
            scope.AcceptSuccess();
            return NewResult.Ok(cleanResult.OkValue);
        }

        scope.AcceptError(cleanResult.ErrorValue);
        return NewResult.Error(cleanResult.ErrorValue);
    }
}
