/*
 * Fetches from a remote by running the Git command-line client against the working directory of a
 * LibGit2Sharp repository. The LibGit2Sharp objects only supply the remote's name and URL and the
 * working-directory path; the fetch itself happens in the CLI. The analytics scope is tagged
 * automatic or manual from isAutoFetch, and receives either a success or the client's error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using LibGit2Sharp;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Fetch
{
    internal class GitFetchGitCliRequest : GitCliActionRequest<Nothing>
    {
        private readonly Remote remote;
        private readonly Repository repository;
        private readonly IReadOnlyList<string> refSpecs;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        /// <summary>
        /// Decides the analytics triggered mode and is also forwarded to the client's Fetch call.
        /// </summary>
        private readonly bool isAutoFetch;

        public GitFetchGitCliRequest(Repository repository,
                                     Remote remote,
                                     IReadOnlyList<string> refSpecs,
                                     IGitCommandLineClientFactory cliFactory,
                                     IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
                                     bool isAutoFetch)
            : base(cliFactory)
        {
            this.remote = remote;
            this.repository = repository;
            this.refSpecs = refSpecs;
            this.analyticScopeFactory = analyticScopeFactory;
            this.isAutoFetch = isAutoFetch;
        }

        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            // For example, isAutoFetch true yields GitTriggeredMode.Automatic and false yields
            // Manual.
            var triggeredMode = isAutoFetch ? GitTriggeredMode.Automatic : GitTriggeredMode.Manual;
            var scope = analyticScopeFactory.OpenFetchActionScope(GitVersionControlClient.GitCLI, triggeredMode);

            // The working directory comes from the repository info, so the CLI runs in the
            // checkout that the LibGit2Sharp repository points at.
            var result = client.Fetch(remote.Name, remote.Url, refSpecs, repository.Info.WorkingDirectory, isAutoFetch);

            if (result.IsOk)
            {
                scope.AcceptSuccess();
                return NewResult.Ok(result.OkValue);
            }

            // The scope receives the client's original error, and the caller receives that same
            // error cast to VersionControlError.
            scope.AcceptError(result.ErrorValue);
            return NewResult.Error((VersionControlError)result.ErrorValue);
        }
    }
}
