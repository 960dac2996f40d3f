/*
 * Supplies the local-clone request base with the two steps that differ for this variant. One opens
 * the copy-directory analytics scope for the Git CLI client, and the other copies the repository
 * folder to the destination through the folder utilities. All other collaborators go to the base
 * unchanged; this class keeps only the folder utilities. The inherited ExecuteRequest overload
 * decides when and whether the two delegates run.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.Actions;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests.Clone
{
    /// <summary>
    /// A local-clone variant whose copy step is CopyDirectoryWithGitFolderOnly; the rest of the
    /// clone sequence belongs to LocalCloneCliRequest.
    /// </summary>
    internal class CopyFolderWithFilesRequest : LocalCloneCliRequest
    {
        /// <summary>
        /// The only dependency this subclass uses itself; it is read inside the copy delegate built
        /// in ExecuteRequest.
        /// </summary>
        private readonly IGitFolderUtils gitFolderUtils;

        /// <summary>
        /// Every parameter except gitFolderUtils is forwarded positionally to the base, so the
        /// parameter order here must match the base constructor.
        /// </summary>
        public CopyFolderWithFilesRequest(string localRepositoryPath,
                                          string checkoutDirectory,
                                          IGitCommandLineClientFactory cliFactory,
                                          IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
                                          IGitCheckDirectoryAction gitCheckDirectoryAction,
                                          IGitCleanAction cleanAction,
                                          IGitSilentPullAction silentPullAction,
                                          string remoteUrl,
                                          IFileSystem fileSystem,
                                          IGitBranch branchToCheckout,
                                          IGitCheckoutAction checkoutAction,
                                          ILogManager logManager,
                                          IGitFetchAction gitFetchAction,
                                          IGitRepositoryService gitRepositoryService,
                                          IGitProgressTracker progressTracker,
                                          IGitFolderUtils gitFolderUtils) :
            base(localRepositoryPath,
                 checkoutDirectory,
                 cliFactory,
                 analyticScopeFactory,
                 gitCheckDirectoryAction,
                 cleanAction,
                 silentPullAction,
                 remoteUrl,
                 fileSystem,
                 branchToCheckout,
                 checkoutAction,
                 logManager,
                 gitFetchAction,
                 gitRepositoryService,
                 progressTracker)
        {
            this.gitFolderUtils = gitFolderUtils;
        }

        /// <summary>
        /// Returns whatever the inherited overload returns; nothing runs at this point beyond
        /// building the two lambdas.
        /// </summary>
        protected override Result<Nothing, VersionControlError> ExecuteRequest()
        {
            // The first lambda defers opening the scope until the base asks for it, and the second
            // receives the source and destination folders from the base.
            return ExecuteRequest(() => analyticScopeFactory.OpenCopyDirectoryWithFilesActionScope(GitVersionControlClient.GitCLI),
                                  (repositoryFolder, destinationFolder) =>
                                      gitFolderUtils.CopyDirectoryWithGitFolderOnly(repositoryFolder, destinationFolder));
        }
    }
}
