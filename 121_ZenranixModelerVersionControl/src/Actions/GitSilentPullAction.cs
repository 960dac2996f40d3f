/*
 * Performs a pull that reports no progress, through the repository service, recording the outcome
 * in an analytics scope tagged for the Git CLI client. The scope is marked successful or given the
 * service's error before the result is returned. The caller gets the same Ok value or error that
 * the service produced.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using System;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    public class GitSilentPullAction : IGitSilentPullAction
    {
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitSilentPullAction(IGitVersionControlAnalyticsScopeFactory analyticScopeFactory, IGitRepositoryService gitRepositoryService)
        {
            this.analyticScopeFactory = analyticScopeFactory;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<Nothing, VersionControlError> Execute(Uri remoteUri, string workingDirectory)
        {
            var scope = analyticScopeFactory.OpenSilentPullActionScope(GitVersionControlClient.GitCLI);
            // The service takes the working directory first and the URI second, the reverse of
            // this method's parameter order.
            var result = gitRepositoryService.SilentPull(workingDirectory, remoteUri);
            if (result.IsOk)
            {
                scope.AcceptSuccess();
                return NewResult.Ok(result.OkValue);
            }

            // The error goes to the scope and then, unchanged, to the caller.
            scope.AcceptError(result.ErrorValue);
            return NewResult.Error(result.ErrorValue);
        }
    }
}
