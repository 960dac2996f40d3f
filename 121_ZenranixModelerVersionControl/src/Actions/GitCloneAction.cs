/*
 * Clones a remote repository into a checkout directory by building an ordered chain of request
 * objects, handing it to the base class with PrepareRequestChain, and returning the result of
 * ExecuteRequestChain. The first request is picked from the modeler's partial-clone setting and
 * the clone type of the last-opened checkout folder. It is either a copy of that folder, a
 * blobless clone, or a clone through the git command line. A clone request built on LibGit is
 * always added as the second and last entry. Every request gets the same resolved remote URL and
 * the optional progress tracker.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Actions.Git.Requests;
using Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.Actions;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitCloneAction : GitFallbackAction<Nothing>, IGitCloneAction
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitCommandLineClientFactory gitCommandLineClientFactory;
        private readonly IGitNetworkUtils gitNetworkUtils;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IProjectLocalCheckoutState projectLocalCheckoutState;

        private readonly IGitCheckDirectoryAction checkDirectoryAction;
        private readonly IGitCleanAction cleanAction;
        private readonly IGitSilentPullAction silentPullAction;
        private readonly IFileSystem fileSystem;
        private readonly IGitCheckoutAction checkoutAction;
        private readonly ILogManager logManager;
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitRepositoryService repositoryService;
        private readonly IGitRemoteResolver gitRemoteResolver;

        private readonly IModelerSettingsManager modelerSettingsManager;

        private readonly IGitFolderUtils gitFolderUtils;

        /// <summary>
        /// Read from the settings on every access, not cached. Both reads in BuildRequestChain
        /// happen while the chain is materialized, so they see the setting as it was when Execute
        /// ran.
        /// </summary>
        private bool IsPartialEnabled => modelerSettingsManager.Settings.EnablePartialClone;

        public GitCloneAction(
            IGitAuthenticationManager gitAuthenticationManager,
            IGitExceptionHandler gitExceptionHandler,
            IGitRemoteResolver gitRemoteResolver,
            IGitCommandLineClientFactory gitCommandLineClientFactory,
            IGitNetworkUtils gitNetworkUtils,
            IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
            IProjectLocalCheckoutState projectLocalCheckoutState,
            IGitCheckDirectoryAction checkDirectoryAction,
            IGitCleanAction cleanAction,
            IGitSilentPullAction silentPullAction,
            IFileSystem fileSystem,
            IGitCheckoutAction checkoutAction,
            ILogManager logManager,
            IGitFetchAction gitFetchAction,
            IGitRepositoryService repositoryService,
            IModelerSettingsManager modelerSettingsManager,
            IGitFolderUtils gitFolderUtils
            )
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitCommandLineClientFactory = gitCommandLineClientFactory;
            this.gitNetworkUtils = gitNetworkUtils;
            this.analyticScopeFactory = analyticScopeFactory;
            this.projectLocalCheckoutState = projectLocalCheckoutState;
            this.checkDirectoryAction = checkDirectoryAction;
            this.cleanAction = cleanAction;
            this.silentPullAction = silentPullAction;
            this.fileSystem = fileSystem;
            this.checkoutAction = checkoutAction;
            this.logManager = logManager;
            this.gitFetchAction = gitFetchAction;
            this.repositoryService = repositoryService;
            this.modelerSettingsManager = modelerSettingsManager;
            this.gitFolderUtils = gitFolderUtils;
            this.gitRemoteResolver = gitRemoteResolver;
        }

        /// <summary>
        /// The branch is passed whole to the copy and command-line requests, but only its name goes
        /// to the blobless request. A null progress tracker is passed on as is to every request.
        /// </summary>
        public Result<Nothing, VersionControlError> Execute(IRemoteRepository remoteRepository, IGitBranch branchToCheckout, string checkoutDirectory, IGitProgressTracker? progressTracker = null)
        {
            // Computed once so every request in the chain targets the same remote address; a
            // zenranix-git address is cloned from the temporary URL the team server gives for it.
            var remoteUrl = gitRemoteResolver.ResolveIfTemporaryUri(remoteRepository.RemoteUri.ToString());

            // ToArray runs the lazy iterator right away. The folder checks, config reads and
            // settings lookups all happen before any request executes, and the chain is fixed from
            // then on.
            PrepareRequestChain(BuildRequestChain(projectLocalCheckoutState.ExistingCheckoutFolder).ToArray());
            return ExecuteRequestChain();

            IEnumerable<IGitActionRequest<Nothing>> BuildRequestChain(string existingCheckoutFolder)
            {
                // Stays at the enum default when there is no usable existing folder or its clone
                // type cannot be read. The folder (that of the app opened last) is usable only when
                // it is a checkout of the repository downloaded, and only for a folder a clone would
                // take (none, or an empty one): its copy keeps its own remote, and it is written over
                // whatever the checkout directory holds.
                GitRepositoryCloneType existingCheckoutType = default;
                // The checks short-circuit in order, so the repository service is only queried for
                // a folder that exists and is not blank. The checkout directory counts as free
                // when it is missing or has no entries.
                if (!string.IsNullOrWhiteSpace(existingCheckoutFolder) && Directory.Exists(existingCheckoutFolder) &&
                    IsCheckoutOf(existingCheckoutFolder) && !(Directory.Exists(checkoutDirectory) && Directory.EnumerateFileSystemEntries(checkoutDirectory).Any()) &&
                    repositoryService.GetRepositoryCloneType(existingCheckoutFolder) is { IsOk: true } okResult)
                {
                    existingCheckoutType = okResult.OkValue;
                }

                // The copy is used only when the existing folder's clone type matches the current
                // setting. For example, a Blobless folder with partial clone turned off fails both
                // tests, and the else branch makes a full command-line clone instead.
                if ((existingCheckoutType == GitRepositoryCloneType.Blobless && IsPartialEnabled) ||
                    (existingCheckoutType == GitRepositoryCloneType.Full && !IsPartialEnabled))
                {
                    // The copy request gets the check-directory, clean, silent-pull, checkout and
                    // fetch actions, plus the target branch and the remote URL.
                    yield return new CopyFolderWithFilesRequest(
                        existingCheckoutFolder,
                        checkoutDirectory,
                        gitCommandLineClientFactory,
                        analyticScopeFactory,
                        checkDirectoryAction,
                        cleanAction,
                        silentPullAction,
                        remoteUrl,
                        fileSystem,
                        branchToCheckout,
                        checkoutAction,
                        logManager,
                        gitFetchAction,
                        repositoryService,
                        progressTracker,
                        gitFolderUtils
                        );
                }
                else
                {
                    // Partial clone enabled selects the blobless request. Otherwise the
                    // command-line clone fetches everything.
                    if (IsPartialEnabled)
                    {
                        yield return new GitBloblessCloneRequest(
                            remoteUrl,
                            checkoutDirectory,
                            branchToCheckout.Name,
                            gitCommandLineClientFactory,
                            analyticScopeFactory,
                            logManager,
                            progressTracker);
                    }
                    else
                    {
                        yield return new GitCloneGitCliRequest(
                            remoteUrl,
                            checkoutDirectory,
                            branchToCheckout,
                            gitCommandLineClientFactory,
                            analyticScopeFactory,
                            progressTracker);
                    }
                }

                // Added after whichever first request was chosen. It is the only request given the
                // authentication manager, network utilities and exception handler.
                yield return new GitCloneLibGitRequest(
                    remoteUrl,
                    checkoutDirectory,
                    branchToCheckout,
                    gitAuthenticationManager,
                    gitNetworkUtils,
                    gitExceptionHandler,
                    analyticScopeFactory,
                    progressTracker);
            }

            // The folder's origin URL is compared with both the resolved URL and the unresolved
            // remote URI, so a checkout made from either form matches. A failed config read gives
            // false.
            bool IsCheckoutOf(string folder) =>
                repositoryService.GetConfigValueOrDefault<string>(folder, "remote.origin.url") is { IsOk: true } origin &&
                (origin.OkValue == remoteUrl || origin.OkValue == remoteRepository.RemoteUri.ToString());
        }
    }
}
