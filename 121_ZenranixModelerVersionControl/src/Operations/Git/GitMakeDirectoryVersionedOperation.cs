/*
 * Turns a project directory into a Git repository linked to a remote, configures it, and pulls in
 * existing remote content. Execute initializes the repository through the repository service and
 * records the Sprintr project id when one is found for the remote URI. It then disables
 * line-ending conversion and optionally marks the origin for partial clone. When the remote is not
 * empty, SyncWithRemote retrieves the user's signature, fetches, and calls Merge on the tracked
 * branch. Each step stops at the first error and returns it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitMakeDirectoryVersionedOperation : IMakeProjectDirectoryVersionedOperation
    {
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitMergeAction gitMergeAction;
        private readonly IGitSignatureProvider gitSignatureProvider;
        private readonly ISprintrProjectManager sprintrProjectManager;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitMakeDirectoryVersionedOperation(
            IGitFetchAction gitFetchAction,
            IGitMergeAction gitMergeAction,
            IGitSignatureProvider gitSignatureProvider,
            ISprintrProjectManager sprintrProjectManager,
            IGitVersionControlSystem system,
            IGitRepositoryService gitRepositoryService,
            IModelerSettingsManager modelerSettingsManager,
            IGitRemoteResolver gitRemoteResolver
        )
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.modelerSettingsManager = modelerSettingsManager;
            this.gitRemoteResolver = gitRemoteResolver;

            this.gitFetchAction = gitFetchAction;
            this.gitMergeAction = gitMergeAction;
            this.gitSignatureProvider = gitSignatureProvider;
            this.sprintrProjectManager = sprintrProjectManager;
        }

        public Result<Nothing, VersionControlError> Execute(MakeDirectoryVersionedRequest request)
        {
            // The remote URI is converted to a string once; that string is used for initialization
            // and also handed to the sync step.
            var remoteUrl = request.RemoteRepository.RemoteUri.ToString();

            var workspaceResult = gitRepositoryService.MakeDirectoryVersioned(request.ProjectDirectory, request.BranchName, remoteUrl);

            // If initialization fails, no configuration is written. The error is wrapped through
            // AsResultOf with the phrase "initialize repository".
            if (workspaceResult.IsError(out var error))
            {
                return error.AsResultOf("initialize repository");
            }

            // The workspace returned by the service is the directory that every later config
            // write, fetch and merge operates on.
            var workspace = workspaceResult.OkValue;
            var sprintrRemoteProjectId = this.sprintrProjectManager.GetSprintrProject(request.RemoteRepository.RemoteUri);
            // When no Sprintr project is found for the remote URI (null), neither the
            // zenranix.sprintr-project-id key nor the temporary remote configuration is written.
            if (sprintrRemoteProjectId != null)
            {
                this.gitRepositoryService.SetConfigValue(
                    workspace,
                    "zenranix.sprintr-project-id",
                    sprintrRemoteProjectId.ProjectID
                );
                this.gitRemoteResolver.UpdateTemporaryRemoteGitConfigurationForSprintrProject(
                    workspace,
                    sprintrRemoteProjectId);
            }
            // core.autocrlf is set to false after every successful initialization, so Git does not
            // convert line endings between the repository and the working tree.
            this.gitRepositoryService.SetConfigValue(workspace, "core.autocrlf", "false");
            // Partial-clone configuration is controlled by a user setting and is only written when
            // that setting is on.
            if (this.modelerSettingsManager.Settings.EnablePartialClone)
            {
                this.SetUpPartialFilters(workspace);
            }
            
            // An empty remote has nothing to fetch or merge, so the operation succeeds directly
            // after configuration.
            if (!request.IsRemoteRepositoryEmpty)
            {
                return SyncWithRemote(workspace, remoteUrl);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Marks origin as a promisor remote with the blob:none filter. In Git this lets later
        /// fetches leave out file contents and download them when needed. Only config keys are
        /// written here; no fetch happens.
        /// </summary>
        private void SetUpPartialFilters(string workspace)
        {
            this.gitRepositoryService.SetConfigValue(workspace, "remote.origin.promisor", "true");
            this.gitRepositoryService.SetConfigValue(workspace, "remote.origin.partialclonefilter", "blob:none");
        }

        /// <summary>
        /// The signature is retrieved first, so a missing user identity fails before any network
        /// fetch. Each step's error is returned through Map, and the later steps do not run.
        /// </summary>
        private Result<Nothing, VersionControlError> SyncWithRemote(string workingDirectory, string remoteUrl)
        {
            var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(workingDirectory);
            if (signatureResult.IsError)
            {
                return signatureResult.Map();
            }

            // The fetch must complete before merging so that the remote tracking branch exists
            // locally for Merge to target.
            var fetchOpResult = gitFetchAction.Execute(workingDirectory);
            if (fetchOpResult.IsError)
            {
                return fetchOpResult.Map();
            }

            var mergeResult = Merge(workingDirectory, signatureResult.OkValue, remoteUrl);
            if (mergeResult.IsError)
            {
                return mergeResult.Map();
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Merges the branch that HEAD tracks into the new repository, using the given signature
        /// and requesting no fast-forward.
        /// </summary>
        private Result<Nothing, VersionControlError> Merge(string workingDirectory, GitSignature signature, string remoteUrl)
        {
            // Target the configured tracked branch, we cannot assume it's Constants.RemoteTrackingBranch.
            var trackedBranchResult = gitRepositoryService.GetHeadTrackedBranchName(workingDirectory);
            // If the tracked branch name cannot be read, its error is returned unchanged and no
            // merge is attempted.
            if (!trackedBranchResult.IsOk(out var remoteTrackingBranch))
            {
                return NewResult.Error(trackedBranchResult.ErrorValue);
            }

            Result<GitMergeStatus, VersionControlError> mergeResult = gitMergeAction.Merge(
                workingDirectory, remoteTrackingBranch, signature: signature, fastForwardStrategy: GitFastForwardStrategy.NoFastForward);
            // A MergeResultNullError is replaced by the non-empty-remote merging message, filled
            // in with the generic reason text from resources.
            if (mergeResult.IsError && mergeResult.ErrorValue is MergeResultNullError)
            {
                return NewResult.Error(new VersionControlError(string.Format(
                    Zenranix.Modeler.VersionControl.Api.Properties.Resources.RemoteDirNonEmptyMergingError,
                    Zenranix.Modeler.VersionControl.Api.Properties.Resources.RemoteNonEmptyGenericReasonAddition)));
            }
            else if (mergeResult.IsOk && mergeResult.OkValue == GitMergeStatus.Conflicts)
            {
                // A conflicted merge succeeds at the Git level, but here it is reported as a
                // ConflictedError carrying the conflict reason. Callers can therefore tell
                // conflicts apart from other failures by the error's type.
                return NewResult.Error<VersionControlError>(
                    new ConflictedError(string.Format(
                        Zenranix.Modeler.VersionControl.Api.Properties.Resources.RemoteDirNonEmptyMergingError,
                        Zenranix.Modeler.VersionControl.Api.Properties.Resources.RemoteNonEmptyConflictReasonAddition)));
            }

            return NewResult.Ok();
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IMakeProjectDirectoryVersionedOperation), system);
    }
}
