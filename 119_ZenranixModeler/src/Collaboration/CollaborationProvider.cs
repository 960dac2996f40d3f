/*
 * Gates collaboration operations for Sprintr projects and turns repository-service tasks into
 * results. Each public branch operation first checks that the user is signed in and that
 * collaboration is enabled for the project. It then asks ICollaborationRepositoryService to start
 * a task and blocks in ICollaborationTaskPerformer.WaitForTaskCompletion until that task ends,
 * always with the same polling constants. Commit start, finish and cancel pass through the same
 * gate but hand the work to ICollaborationCommitter. After collaboration is switched on or off,
 * the open project's active local branch is compared with the service's list of collaboration
 * branches, and CollaborationStatusChanged reports the outcome.
 */
using Zenranix.Common;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    ///  ICollaborationProvider uses the Zenranix repository service and contains all logic for calling its endpoints and handling responses.
    /// </summary>
    [Service]
    public class CollaborationProvider : ICollaborationProvider
    {
        /// <summary>
        /// Dependencies are injected once and never reassigned. Apart from the event, the class
        /// keeps no mutable state.
        /// </summary>
        private readonly ILogger logger;
        private readonly IProjectManager projectManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly ISignInManager signInManager;
        private readonly ICollaborationRepositoryService collaborationRepositoryService;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly ICollaborationCommitter collaborationCommitter;
        private readonly ICollaborationTaskPerformer collaborationTaskPerformer;
        private readonly IMarketRestrictions marketRestrictions;

        /// <summary>
        /// Polling interval and timeout threshold passed to every WaitForTaskCompletion call in
        /// this class. Changing them changes how long each branch operation can block.
        /// </summary>
        private const int INTERVAL_IN_MILLISECONDS = 100;
        private const int TIMEOUT_THRESHOLD = 200000;

        public CollaborationProvider(
            ILogManager logManager,
            IProjectManager projectManager,
            ISprintrConnector sprintrConnector,
            ISignInManager signInManager,
            ICollaborationRepositoryService collaborationRepositoryService,
            ILocalCheckoutFactory localCheckoutFactory,
            ICollaborationCommitter collaborationCommitter,
            ICollaborationTaskPerformer collaborationTaskPerformer,
            IMarketRestrictions marketRestrictions)
        {
            logger = logManager.GetCurrentClassLogger();
            this.projectManager = projectManager;
            this.sprintrConnector = sprintrConnector;
            this.signInManager = signInManager;
            this.collaborationRepositoryService = collaborationRepositoryService;
            this.localCheckoutFactory = localCheckoutFactory;
            this.collaborationCommitter = collaborationCommitter;
            this.collaborationTaskPerformer = collaborationTaskPerformer;
            this.marketRestrictions = marketRestrictions;
        }

        /// <summary>
        /// Raised with true when the open project's active branch is among the project's
        /// collaboration branches, and false otherwise. It is raised only after a successful
        /// TrySetCollaboration followed by a successful branch lookup.
        /// </summary>
        public event Action<bool> CollaborationStatusChanged;

        /// <summary>
        /// Market restrictions override everything else. A given project is checked directly. With
        /// null, the project is looked up by the open project's file path instead, and a lookup
        /// that finds nothing counts as disabled.
        /// </summary>
        public bool IsCollaborationEnabled(ISprintrProject sprintrProject = null)
        {
            if (marketRestrictions.StudioToStudioProCollaborationDisabled)
            {
                return false;
            }

            if (sprintrProject != null)
            {
                return ProjectUtil.IsCollaborationEnabled(sprintrProject);
            }

            var projectPath = projectManager.Project?.FilePath;
            ISprintrProject currentSprintProject = sprintrConnector.GetSprintrProject(projectPath);

            return currentSprintProject != null && ProjectUtil.IsCollaborationEnabled(currentSprintProject);
        }

        /// <summary>
        /// An empty sequence yields false. Each element goes through IsCollaborationEnabled, so a
        /// null element is judged by the currently open project.
        /// </summary>
        public bool IsCollaborationEnabledForAnyProject(IEnumerable<ISprintrProject> knownProjects)
        {
            Validate.ArgumentNotNull(knownProjects, nameof(knownProjects));

            return knownProjects.Any(IsCollaborationEnabled);
        }

        /// <summary>
        /// SingleOrDefault throws if two known projects share the ID. An unknown ID yields null,
        /// which makes IsCollaborationEnabled judge the currently open project instead of the
        /// requested one.
        /// </summary>
        private bool IsOperationAllowed(string sprintrProjectId)
        {
            return signInManager.IsUserSignedIn &&
                IsCollaborationEnabled(sprintrConnector.Projects.SingleOrDefault(x => x.ProjectID == sprintrProjectId));
        }

        public Result<CollaborationProjectInfo> RetrieveProjectInfo()
        {
            // Sign-in is checked before any service call is made.
            if (!signInManager.IsUserSignedIn)
            {
                return Result.Failure<CollaborationProjectInfo>("User is not signed in");
            }

            RepositoryBranchesEnvelope branchesEnvelope;
            var success = collaborationRepositoryService.TryGetCollaborationBranches(out branchesEnvelope);

            if (!success)
            {
                return Result.Failure<CollaborationProjectInfo>("Could not retrieve collaboration branches");
            }

            if (branchesEnvelope == null)
            {
                return Result.Failure<CollaborationProjectInfo>("Unexpected result");
            }

            // Reaching this point means the service answered and returned a non-null envelope.
            return new CollaborationProjectInfo(branchesEnvelope);
        }

        public IRequestResult TryReadBranch(string sprintrProjectId, string branchName)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            if (!IsOperationAllowed(sprintrProjectId))
            {
                return RequestResult.Failure("TryReadBranch is not supported in this case");
            }

            // The service only starts a read task here. taskId identifies that task for polling.
            var startReadResult = collaborationRepositoryService.TryReadBranch(sprintrProjectId, branchName, out long taskId);
            if (!startReadResult.Successful)
            {
                return GetServiceUnavailableError();
            }

            var result = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse);
            // A failed status poll inside the task performer is reported as the repository service
            // being unavailable.
            if (RequestResult.IsServiceUnavailable(result, out _))
            {
                return GetServiceUnavailableError();
            }

            // A task that ran but failed with the ServiceUnavailable error code gets a separate
            // error carrying that code, so callers can tell it apart from a failed poll.
            if (RequestResult.IsSpecificError(result, ErrorCode.ServiceUnavailable))
            {
                return GetExternalServicesUnavailableError();
            }

            // Any other failure passes the task's error response along. Success carries no value.
            return RequestResult.Conditional(RequestResult.IsSuccess(result), errorResponse);
        }

        private IRequestResult GetServiceUnavailableError()
        {
            return RequestResult.ServiceUnavailable("Repository service");
        }

        private IRequestResult GetExternalServicesUnavailableError()
        {
            return RequestResult.Error(ErrorCode.ServiceUnavailable, "Repository service is unavailable.");
        }

        public Result<WorkingCopyStatus> RetrieveWorkingCopyStatus(string sprintrProjectId, string branchFullName)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchFullName, nameof(branchFullName), "Branch name cannot be null or empty.");

            if (!IsOperationAllowed(sprintrProjectId))
            {
                return Result.Failure<WorkingCopyStatus>("IsWorkingCopyOutdated is not supported in this case");
            }

            // If the task cannot be started, or does not succeed with a payload, control falls
            // through to the generic failure at the end.
            if (collaborationRepositoryService.TryCheckWorkingCopyOutdated(sprintrProjectId, branchFullName, out var taskId))
            {
                var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out _);
                if (RequestResult.IsSuccess(taskResult, out var jToken) && jToken != null)
                {
                    var checkWorkingCopyResultResult = jToken.ToResult<CheckWorkingCopyResult>();
                    // && binds tighter than ||, so this fails when the payload parsed but is
                    // invalid, or when parsing failed.
                    if (checkWorkingCopyResultResult.Successful && !checkWorkingCopyResultResult.Value.IsValid || checkWorkingCopyResultResult.Failed)
                    {
                        return Result.Failure<WorkingCopyStatus>("Failed to read response");
                    }

                    var checkWorkingCopyResult = checkWorkingCopyResultResult.Value;
                    // Missing flags default to false, so an unknown IsUpToDate counts as outdated:
                    // IsUpToDate null gives outdated = !(false) = true. A working copy that is
                    // flagged absent, or not reported at all, yields the failure message instead
                    // of a status.
                    return Result.Conditional(checkWorkingCopyResult.WorkingCopyPresent ?? false,
                        new WorkingCopyStatus(!(checkWorkingCopyResult.IsUpToDate ?? false), checkWorkingCopyResult.IsCollaborationWorkingCopy ?? false),
                        "Branch does not have a working copy");
                }
            }

            return Result.Failure<WorkingCopyStatus>($"Failed to check working copy");
        }

        public IRequestResult<string> ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            if (!IsOperationAllowed(sprintrProjectId))
            {
                return RequestResult.Failure<string>("ParkOutdatedWorkingCopy is not supported in this case");
            }

            // The same generic resource message is returned for every failure; details reach only
            // the log.
            var unknownErrorMessage = Properties.Resources.ParkOutdatedWorkingCopyUnknownErrorFail;

            if (collaborationRepositoryService.TryParkOutdatedWorkingCopy(sprintrProjectId, branchName, out var taskId))
            {
                var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse);
                if (!RequestResult.IsSuccess(taskResult, out var jToken) || jToken == null)
                {
                    var message = unknownErrorMessage;
                    // Service-side error text is appended to the logged message but not to the
                    // returned one.
                    if (errorResponse != null)
                    {
                        message += Environment.NewLine + errorResponse.ErrorMessage;
                    }
                    logger.Error(message);
                    return RequestResult.Failure<string>(unknownErrorMessage);
                }

                var parkWorkingCopyResultResult = jToken.ToResult<ParkWorkingCopyResult>();
                // A payload without a BranchCreated value is treated as unreadable, the same as a
                // parse failure.
                if (parkWorkingCopyResultResult.Successful && !parkWorkingCopyResultResult.Value.BranchCreated.HasValue || parkWorkingCopyResultResult.Failed)
                {
                    logger.Error($"Failed to read response{Environment.NewLine}{jToken}");
                    return RequestResult.Failure<string>(unknownErrorMessage);
                }

                // The success value is the new branch name when the service created a branch, and
                // an empty string otherwise.
                return RequestResult.Success(parkWorkingCopyResultResult.Value.BranchCreated.Value ?
                    parkWorkingCopyResultResult.Value.BranchName : string.Empty);
            }

            return RequestResult.Failure<string>(unknownErrorMessage);
        }

        public IRequestResult TrySetCollaboration(bool enable, string sprintrProjectId, string branchName)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            if (!IsOperationAllowed(sprintrProjectId))
            {
                return RequestResult.Failure("TrySetCollaboration is not supported in this case");
            }

            // Stays null if the task never starts, because && then skips the wait.
            ErrorResponse errorResponse = null;
            var collaborationSet = collaborationRepositoryService.TrySetCollaboration(enable, sprintrProjectId, branchName, out var taskId) &&
                RequestResult.IsSuccess(collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out errorResponse));

            // Listeners are notified only when the service has confirmed the change.
            if (collaborationSet)
            {
                RaiseCollaborationStatusChanged(sprintrProjectId);
            }

            return RequestResult.Conditional(collaborationSet, errorResponse);
        }

        /// <summary>
        /// Reads the project's local Git checkout. A missing checkout, no Sprintr project matching
        /// its remote URI, or disabled collaboration all yield false.
        /// </summary>
        public bool IsCollaborationBranch(IProject project)
        {
            Validate.ArgumentNotNull(project, nameof(project));

            Option<(IRemoteRepository, ILocalGitBranch)> tempRepoResult = localCheckoutFactory.TryCreate(project.FilePath);
            if (!tempRepoResult.HasValue)
            {
                return false;
            }

            // remote supplies the URI used to find the Sprintr project; activeBranch supplies the
            // full name checked against the service's list.
            var (remote, activeBranch) = tempRepoResult.Value;
            ISprintrProject expectedProject = sprintrConnector.GetSprintrProject(remote.RemoteUri);

            if (expectedProject == null || !IsCollaborationEnabled(expectedProject))
            {
                return false;
            }

            // Also false when the branch list cannot be fetched. Otherwise the active branch's
            // full name must appear in the service's list.
            return TryRetrieveWebModelerEnabledBranches(expectedProject.ProjectID, out var collaborationBranches)
                && collaborationBranches.Contains(activeBranch.FullName);
        }

        /// <summary>
        /// Finds the active branch from the currently open project's checkout, not from the project
        /// ID. Without a checkout, the branch name compared is an empty string.
        /// </summary>
        private void RaiseCollaborationStatusChanged(string sprintrProjectID)
        {
            bool isCollaborationBranch;
            Option<(IRemoteRepository, ILocalGitBranch)> tempRepoResult = localCheckoutFactory.TryCreate(projectManager.Project?.FilePath);
            string activeBranch = tempRepoResult.HasValue ? tempRepoResult.Value.Item2.FullName : string.Empty;

            var success = TryRetrieveWebModelerEnabledBranches(sprintrProjectID, out var collaborationBranches);
            isCollaborationBranch = success && collaborationBranches.Contains(activeBranch);
            // A failed branch lookup raises no event at all, rather than reporting false.
            if (success)
            {
                CollaborationStatusChanged?.Invoke(isCollaborationBranch);
            }
        }

        /// <summary>
        /// Returns false with null only when the service call fails. A project absent from the
        /// envelope counts as success with an empty list, so callers can tell "no collaboration
        /// branches" apart from "lookup failed".
        /// </summary>
        private bool TryRetrieveWebModelerEnabledBranches(string sprintrProjectId, out IEnumerable<string> branches)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");

            if (!collaborationRepositoryService.TryGetCollaborationBranches(out var branchesEnvelope))
            {
                branches = null;
                return false;
            }

            if (!branchesEnvelope.Projects.TryGetValue(sprintrProjectId, out var projectInfo))
            {
                branches = Enumerable.Empty<string>();
                return true;
            }

            // The projection is lazy; names are read from projectInfo each time the sequence is
            // enumerated.
            branches = projectInfo.CollaborationBranches.Select(e => e.Name);
            return true;
        }

        public IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            if (!IsOperationAllowed(sprintrProjectId))
            {
                return RequestResult.Failure<CommitProcessTracker>("Start Commit is not supported in this case");
            }

            // Only the gate lives here; the commit task itself is driven by
            // ICollaborationCommitter.
            return collaborationCommitter.StartCommit(sprintrProjectId, branchName);
        }

        public void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            // When the gate fails, finishing does nothing and reports nothing to the caller.
            if (!IsOperationAllowed(sprintrProjectId))
            {
                return;
            }

            collaborationCommitter.FinishCommit(sprintrProjectId, branchName, commitProcessTracker);
        }

        public void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
        {
            Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
            Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

            // Same silent return as FinishCommit when the operation is not allowed.
            if (!IsOperationAllowed(sprintrProjectId))
            {
                return;
            }

            collaborationCommitter.CancelCommit(sprintrProjectId, branchName, commitProcessTracker);
        }
    }
}
