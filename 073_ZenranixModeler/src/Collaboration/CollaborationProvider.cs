/*
 * Runs collaboration operations on repository-service branches for the modeler. Each public
 * operation first validates its arguments. It then checks that the user is signed in and that the
 * project has collaboration enabled, and delegates to the repository service connector. Connector
 * calls that start a server task return a task ID, which the task performer polls until
 * completion; the provider then turns the task's JSON payload or error response into a Result or
 * IRequestResult. Commit operations go to the committer after the same gate. A successful enable
 * or disable fetches the collaboration branches again and raises CollaborationStatusChanged for
 * the branch of the currently open project.
 */
namespace Zenranix.Modeler.Collaboration
{
	using Zenranix.Common;
	using Zenranix.Modeler.Collaboration.Results;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.SprintrConnector;
	using Zenranix.Modeler.UserManagement;
	using Zenranix.Modeler.Utility.Logging;
	using Zenranix.Modeler.VersionControl;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Properties;

	using Newtonsoft.Json.Linq;

	using System;
	using System.Collections.Generic;
	using System.Linq;

	[Service]
	public class CollaborationProvider : ICollaborationProvider
	{
		private readonly ILogger logger;
		private readonly IProjectManager projectManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IRepositoryServiceConnector repositoryServiceConnector;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly ICollaborationCommitter collaborationCommitter;
		private readonly ICollaborationTaskPerformer collaborationTaskPerformer;

		/// <summary>
		/// Poll interval and timeout, passed unchanged to every WaitForTaskCompletion call in this
		/// class.
		/// </summary>
		private const int INTERVAL_IN_MILLISECONDS = 100;
		private const int TIMEOUT_THRESHOLD = 200000;

		public CollaborationProvider(ILogManager logManager, IProjectManager projectManager, ISprintrConnector sprintrConnector, ISignInManager signInManager, IRepositoryServiceConnector repositoryServiceConnector, ILocalCheckoutFactory localCheckoutFactory, ICollaborationCommitter collaborationCommitter, ICollaborationTaskPerformer collaborationTaskPerformer)
		{
			this.logger = logManager.GetCurrentClassLogger();
			this.projectManager = projectManager;
			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;
			this.repositoryServiceConnector = repositoryServiceConnector;
			this.localCheckoutFactory = localCheckoutFactory;
			this.collaborationCommitter = collaborationCommitter;
			this.collaborationTaskPerformer = collaborationTaskPerformer;
		}

		/// <summary>
		/// Raised after a successful enable or disable. It carries true when the open project's
		/// current branch is among that project's collaboration branches, false otherwise. It is
		/// not raised when the branch list cannot be fetched.
		/// </summary>
		public event System.Action<bool> CollaborationStatusChanged;

		/// <summary>
		/// With an explicit project, only that project is checked. Without one, the Sprintr project
		/// is resolved from the open project's file path (null when no project is open), and the
		/// result is false when the connector finds none.
		/// </summary>
		public bool IsCollaborationEnabled(ISprintrProject sprintrProject = null)
		{
			if (sprintrProject != null)
			{
				return ProjectUtil.IsCollaborationEnabled(sprintrProject);
			}

			string projectPath = this.projectManager.Project?.FilePath;
			ISprintrProject assetProject = this.sprintrConnector.GetSprintrProject(projectPath);
			return assetProject != null && ProjectUtil.IsCollaborationEnabled(assetProject);
		}

		/// <summary>
		/// Throws on a null sequence; an empty sequence gives false.
		/// </summary>
		public bool IsCollaborationEnabledForAnyProject(IEnumerable<ISprintrProject> knownProjects)
		{
			Validate.ArgumentNotNull(knownProjects, nameof(knownProjects));

			return knownProjects.Any(p => ProjectUtil.IsCollaborationEnabled(p));
		}

		/// <summary>
		/// You make an operation according to the collaboration purpose only if
		/// you have signed in and the project is a part of the collaboration.
		/// </summary>
		private bool IsOperationAllowed(string sprintrProjectId)
		{
			// The sign-in check runs first, so the project lookup is skipped when signed out.
			// SingleOrDefault throws if two known projects share the ID. If none matches, it
			// yields null, and IsCollaborationEnabled then checks the open project instead of the
			// requested ID.
			return this.signInManager.IsUserSignedIn && this.IsCollaborationEnabled(this.sprintrConnector.Projects.SingleOrDefault(x => x.ProjectID == sprintrProjectId));
		}

		public Result<CollaborationProjectInfo> RetrieveProjectInfo()
		{
			if (!this.signInManager.IsUserSignedIn)
			{
				return Result.Failure<CollaborationProjectInfo>("User is not signed in");
			}

			RepositoryBranchesEnvelope collaborationInfo;
			// Each failure stage gets its own message: signed out, failed request, then an
			// envelope that came back null.
			if (!this.repositoryServiceConnector.TryGetCollaborationBranches(out collaborationInfo))
			{
				return Result.Failure<CollaborationProjectInfo>("Could not retrieve collaboration branches");
			}

			if (collaborationInfo == null)
			{
				return Result.Failure<CollaborationProjectInfo>("Unexpected result");
			}

			return new CollaborationProjectInfo(collaborationInfo);
		}

		/// <summary>
		/// Starts a server read task for the branch and waits for it. A failed start or an
		/// unavailable task result gives the generic repository-service-unavailable result. A task
		/// that ends with ErrorCode.ServiceUnavailable gives the separate external-services error.
		/// Any other outcome succeeds or fails on the task's success and carries the error
		/// response.
		/// </summary>
		public IRequestResult TryReadBranch(string sprintrProjectId, string branchName)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				return RequestResult.Failure("TryReadBranch is not supported in this case");
			}

			var tryReadBranchResult = this.repositoryServiceConnector.TryReadBranch(sprintrProjectId, branchName, out var taskId);
			if (!tryReadBranchResult.Successful)
			{
				// The connector's Result does not say why it failed, so both its unavailable case
				// and its plain-failure case map to the same result here.
				return GetServiceUnavailableError();
			}

			var taskResult = this.collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse);
			if (RequestResult.IsServiceUnavailable(taskResult, out _))
			{
				return GetServiceUnavailableError();
			}

			// Checked after the generic unavailable test, so a result matching both is reported as
			// the repository service being unavailable.
			if (RequestResult.IsSpecificError(taskResult, ErrorCode.ServiceUnavailable))
			{
				return GetExternalServicesUnavailableError();
			}

			return RequestResult.Conditional(RequestResult.IsSuccess(taskResult), errorResponse);
		}

		private static IRequestResult GetServiceUnavailableError()
		{
			return RequestResult.ServiceUnavailable("Repository service");
		}

		private static IRequestResult GetExternalServicesUnavailableError()
		{
			return RequestResult.Error(ErrorCode.ServiceUnavailable, "Repository service is unavailable.");
		}

		/// <summary>
		/// Asks the server whether the local working copy of the branch is outdated. Any failure to
		/// start the task, complete it or read its payload becomes a failure result.
		/// </summary>
		public Result<WorkingCopyStatus> RetrieveWorkingCopyStatus(string sprintrProjectId, string branchFullName)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchFullName, nameof(branchFullName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				return Result.Failure<WorkingCopyStatus>("IsWorkingCopyOutdated is not supported in this case");
			}

			JToken responseData;
			long taskId;
			if (this.repositoryServiceConnector.TryCheckWorkingCopyOutdated(sprintrProjectId, branchFullName, out taskId))
			{
				// The payload must be non-null; a successful task with no data falls through to
				// the generic failure at the end.
				if (RequestResult.IsSuccess(this.collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse), out responseData) && responseData != null)
				{
					Result<CheckWorkingCopyResult> result = responseData.ToResult<CheckWorkingCopyResult>();
					// A payload that parsed but is not valid is treated the same as one that
					// failed to parse.
					if ((result.Successful && !result.Value.IsValid) || result.Failed)
					{
						// This result is not valid or something went wrong.
						return Result.Failure<WorkingCopyStatus>("Failed to read response");
					}

					var value = result.Value;
					// Missing nullable flags count as false. A missing WorkingCopyPresent means
					// failure, and a missing IsUpToDate makes the copy count as outdated. For
					// example, WorkingCopyPresent true, IsUpToDate null and
					// IsCollaborationWorkingCopy true give WorkingCopyStatus(true, true).
					return Result.Conditional(
						value.WorkingCopyPresent.GetValueOrDefault(),
						new WorkingCopyStatus(!value.IsUpToDate.GetValueOrDefault(), value.IsCollaborationWorkingCopy.GetValueOrDefault()),
						"Branch does not have a working copy");
				}
			}

			return Result.Failure<WorkingCopyStatus>("Failed to check working copy");
		}

		/// <summary>
		/// Asks the server to park the changes of the outdated working copy. On success the value
		/// is the name of the branch created to hold them, or an empty string when the server
		/// created none. Every failure returns the same resource message to the caller.
		/// </summary>
		public IRequestResult<string> ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				return RequestResult.Failure<string>("ParkOutdatedWorkingCopy is not supported in this case");
			}
			
			string unknownErrorMessage = Resources.ParkOutdatedWorkingCopyUnknownErrorFail;

			if (this.repositoryServiceConnector.TryParkOutdatedWorkingCopy(sprintrProjectId, branchName, out var taskId))
			{
				var taskResult = this.collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse);

				if (!RequestResult.IsSuccess(taskResult, out var responseData) || responseData == null)
				{
					// Only the log gets the server's error text; the caller sees the generic
					// message.
					string logErrorMessage = unknownErrorMessage;

					if (errorResponse != null)
					{
						logErrorMessage = logErrorMessage + Environment.NewLine + errorResponse.ErrorMessage;
					}

					LoggerUtil.Error(this.logger, logErrorMessage);
					return RequestResult.Failure<string>(unknownErrorMessage);
				}

				Result<ParkWorkingCopyResult> result = responseData.ToResult<ParkWorkingCopyResult>();
				// A payload without BranchCreated is rejected like a parse failure, and its raw
				// JSON is logged.
				if ((result.Successful && !result.Value.BranchCreated.HasValue) || result.Failed)
				{
					// This result is not valid or something went wrong.
					LoggerUtil.Error(this.logger, $"Failed to read response{Environment.NewLine}{responseData.ToString()}");
					return RequestResult.Failure<string>(unknownErrorMessage);
				}

				// Example: BranchCreated false with any BranchName yields success with an empty
				// string. Callers can only tell that nothing was parked from a real branch by
				// checking for an empty string.
				return RequestResult.Success(result.Value.BranchCreated.Value ? result.Value.BranchName : string.Empty);
			}

			return RequestResult.Failure<string>(unknownErrorMessage);
		}

		public IRequestResult TrySetCollaboration(bool enable, string sprintrProjectId, string branchName)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				return RequestResult.Failure("TrySetCollaboration is not supported in this case");
			}

			ErrorResponse errorResponse = null;
			// The && short-circuits. If the request cannot start, the task is never awaited and
			// errorResponse stays null, so the failure carries no server error. The flag is also
			// true after a successful disable.
			bool enabledCollaboration =
				this.repositoryServiceConnector.TrySetCollaboration(enable, sprintrProjectId, branchName, out var taskId) &&
				RequestResult.IsSuccess(this.collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out errorResponse));
			if (enabledCollaboration)
			{
				// Runs on the calling thread and makes another branches request before this method
				// returns.
				this.RaiseCollaborationStatusChanged(sprintrProjectId);
			}

			return RequestResult.Conditional(enabledCollaboration, errorResponse);
		}

		/// <summary>
		/// True only when all of these hold: the project's file path is a local checkout, its
		/// remote URI maps to a Sprintr project with collaboration enabled, and the checkout's
		/// branch full name is in that project's collaboration branch list. Any lookup failure
		/// yields false rather than an error.
		/// </summary>
		public bool IsCollaborationBranch(IProject project)
		{
			Validate.ArgumentNotNull(project, nameof(project));

			var localCheckout = this.localCheckoutFactory.TryCreate(project.FilePath);
			if (!localCheckout.HasValue)
			{
				return false;
			}

			// The checkout yields the remote repository and the current branch line.
			var (remoteRepository, revLine) = localCheckout.Value;
			var sprintrProject = this.sprintrConnector.GetSprintrProject(remoteRepository.RemoteUri);
			if (sprintrProject == null || !this.IsCollaborationEnabled(sprintrProject))
			{
				return false;
			}

			return this.TryRetrieveWebModelerEnabledBranches(sprintrProject.ProjectID, out var webModelerBranches) &&
				webModelerBranches.Contains(revLine.FullName);
		}

		private void RaiseCollaborationStatusChanged(string sprintrProjectID)
		{
			// Reports the status for whichever project is open; the given project ID is used only
			// to fetch the branch list. With no checkout the branch name is empty and matches only
			// if the server lists an empty name.
			var localCheckout = this.localCheckoutFactory.TryCreate(this.projectManager.Project?.FilePath);
			var branchName = localCheckout.HasValue ? localCheckout.Value.Item2.FullName : string.Empty;

			var success = this.TryRetrieveWebModelerEnabledBranches(sprintrProjectID, out var branches);
			var isCollaborationEnabled = success && branches.Contains(branchName);

			// A failed fetch raises nothing, so subscribers keep their last status.
			if (success)
			{
				this.CollaborationStatusChanged?.Invoke(isCollaborationEnabled);
			}
		}

		/// <summary>
		/// Has three outcomes. A failed request gives false with null branches. A project absent
		/// from the envelope gives true with an empty sequence, so it looks the same as a project
		/// without collaboration branches. Otherwise the branch names are returned.
		/// </summary>
		private bool TryRetrieveWebModelerEnabledBranches(string sprintrProjectId, out IEnumerable<string> branches)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");

			if (!this.repositoryServiceConnector.TryGetCollaborationBranches(out var branchesEnvelope))
			{
				branches = null;
				return false;
			}

			if (!branchesEnvelope.Projects.TryGetValue(sprintrProjectId, out var sprintrProjectInfo))
			{
				branches = Enumerable.Empty<string>();
				return true;
			}

			// Select is deferred, so the names are produced each time the caller enumerates them,
			// for example in Contains.
			branches = sprintrProjectInfo.CollaborationBranches.Select(e => e.Name);
			return true;
		}

		public IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				return RequestResult.Failure<CommitProcessTracker>("Start Commit is not supported in this case");
			}

			// The committer drives the commit start; this method only gates it.
			return this.collaborationCommitter.StartCommit(sprintrProjectId, branchName);
		}

		public void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				// Unlike StartCommit, a disallowed finish returns without any result, so the
				// caller is not told that nothing happened.
				return;
			}

			this.collaborationCommitter.FinishCommit(sprintrProjectId, branchName, commitProcessTracker);
		}

		public void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			Validate.StringArgument(sprintrProjectId, nameof(sprintrProjectId), "Sprintr Project ID cannot be null or empty.");
			Validate.StringArgument(branchName, nameof(branchName), "Branch name cannot be null or empty.");

			if (!this.IsOperationAllowed(sprintrProjectId))
			{
				// Same silent return as FinishCommit when the operation is not allowed.
				return;
			}

			this.collaborationCommitter.CancelCommit(sprintrProjectId, branchName, commitProcessTracker);
		}
	}
}
