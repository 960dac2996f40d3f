/*
 * Drives a commit on the repository service in two phases. StartCommit schedules the commit task,
 * waits for it and turns the outcome into a request result carrying a CommitProcessTracker. For
 * collaboration branches the tracker holds the keep-alive token and the action that stops
 * keep-alive notification. The caller passes that tracker to FinishCommit or CancelCommit, which
 * schedule the matching task with the token, wait for it, run the stop action and only log
 * failures. Every result helper logs before wrapping its value.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
	[Service]
	public class CollaborationCommitter : ICollaborationCommitter
	{
		public CollaborationCommitter(ILogManager logManager,
			ICollaborationRepositoryService collaborationRepositoryService,
			ICollaborationTaskPerformer collaborationTaskPerformer,
			IKeepAliveNotifier keepAliveNotifier)
		{
			logger = logManager.GetCurrentClassLogger();
			this.collaborationRepositoryService = collaborationRepositoryService;
			this.keepAliveNotifier = keepAliveNotifier;
			this.collaborationTaskPerformer = collaborationTaskPerformer;
		}

		public IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId, string branchName)
		{
			// A rejected scheduling request is reported as the service being unreachable, without
			// waiting on any task.
			var result = collaborationRepositoryService.StartCommit(sprintrProjectId, branchName, out var taskId);
			if (!result.Successful)
				return ServiceUnavailableResult<CommitProcessTracker>(sprintrProjectId, branchName);

			// errorResponse is filled by the wait and passed on, so an error body from the service
			// can be returned to the caller.
			var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD, out var errorResponse);
			// Two cases are told apart. An unreachable service yields a service-unavailable
			// result. A task error with the ServiceUnavailable code yields an error result naming
			// the services behind the repository service.
			if (taskResult.IsServiceUnavailable<JToken>(out _))
				return ServiceUnavailableResult<CommitProcessTracker>(sprintrProjectId, branchName);

			if (taskResult.IsSpecificError<JToken>(ErrorCode.ServiceUnavailable))
				return FailedConnectionResult(sprintrProjectId, branchName);

			return GetStartCommitTaskResult(taskResult, sprintrProjectId, branchName, errorResponse);
		}

		private IRequestResult<CommitProcessTracker> GetStartCommitTaskResult(IRequestResult<JToken> taskResult,
			string sprintrProjectId,
			string branchName,
			ErrorResponse errorResponse)
		{
			const string updatePrefix = "on project {0} for branch '{1}'";
			var formattedPrefix = string.Format(updatePrefix, sprintrProjectId, branchName);

			// A failed task and a success with no payload both end here. The service's error body
			// is returned when there is one; otherwise the result is a generic failure with the
			// resource message.
			if (!taskResult.IsSuccess<JToken>(out var response) || response == null)
			{
				return errorResponse is null 
					? FailureResult<CommitProcessTracker>(Resources.StartCommitTaskErrorMessage, $"Failed to commit {formattedPrefix}.")
					: ErrorResult<CommitProcessTracker>(errorResponse, $"Error response from Repository service when committing {formattedPrefix}. {errorResponse.GetLogMessage()}");
			}

			var commitResult = response.ToObject<StartCommitTaskResult>();
			// A collaboration branch needs its keep-alive token to finish or cancel later, so a
			// missing token fails the start before any notification begins.
			if (commitResult.IsCollaborationBranch && string.IsNullOrEmpty(commitResult.KeepAliveToken))
				return FailureResult<CommitProcessTracker>(Resources.StartCommitTaskErrorMessage, $"Failed to commit {formattedPrefix}: expected {nameof(commitResult.KeepAliveToken)}, but didn't receive one.");

			var processTracker = new CommitProcessTracker { IsCollaborationBranch = commitResult.IsCollaborationBranch };
			// For other branches the tracker keeps a null token and no stop action.
			if (commitResult.IsCollaborationBranch)
			{
				// Start returns the action that stops the notifications; FinishCommit and
				// CancelCommit run it.
				processTracker.CancelKeepAlive = keepAliveNotifier.Start(commitResult.KeepAliveToken);
				processTracker.KeepAliveToken = commitResult.KeepAliveToken;
			}

			return SuccessResult(processTracker, $"Successfully committed {formattedPrefix}.");
		}

		/// <summary>
		/// Failures here are only logged; the caller gets no result either way.
		/// </summary>
		public void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			PerformAndValidateFinalizationTaskResult(
				sprintrProjectId,
				branchName,
				"finish commit",
				() => (collaborationRepositoryService.TryFinishCommit(sprintrProjectId, branchName, commitProcessTracker.KeepAliveToken, out var taskId), taskId),
				commitProcessTracker.CancelKeepAlive);
		}

		public void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			PerformAndValidateFinalizationTaskResult(
				sprintrProjectId,
				branchName,
				"cancel commit",
				() => (collaborationRepositoryService.TryCancelCommit(sprintrProjectId, branchName, commitProcessTracker.KeepAliveToken, out var taskId), taskId),
				commitProcessTracker.CancelKeepAlive);
		}

		/// <summary>
		/// Writes one error log line for a failed finalization. The code and message are added only
		/// when the wait returned an error body, so a rejected schedule logs just the project,
		/// action and branch.
		/// </summary>
		private void PerformAndValidateFinalizationTaskResult(string sprintrProjectId, string branchName, string taskDescription,
			Func<(bool IsAccepted, long TaskId)> scheduleTaskFunc, Action cleanUpAction)
		{
			var (success, error) = PerformCommitFinalizationTask(scheduleTaskFunc, cleanUpAction);

			if (!success)
			{
				string errorMessage = error == null
					? string.Empty
					: $"Error code: {error.GetErrorCode()}, error message: {error.ErrorMessage}.";

				var logMessage = $"{sprintrProjectId}: Failed to {taskDescription} for branch '{branchName}'. {errorMessage}";

				logger.Error(logMessage);
			}
		}

		/// <summary>
		/// The check runs before the try block, so a null cleanup action throws before anything is
		/// scheduled.
		/// </summary>
		private (bool IsSuccess, ErrorResponse) PerformCommitFinalizationTask(Func<(bool IsAccepted, long TaskId)> scheduleTaskFunc, Action cleanUpAction)
		{
			Validate.ArgumentNotNull(cleanUpAction, nameof(cleanUpAction));
			try
			{
				var (isTaskAccepted, taskId) = scheduleTaskFunc();
				// A rejected request has no task to wait for and no error body.
				if (!isTaskAccepted)
					return (false, null);

				var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS, TIMEOUT_THRESHOLD,out var error);
				return (taskResult.IsSuccess<JToken>(), error);
			}
			finally
			{
				// Runs in finally, so keep-alive stops even when scheduling is rejected, the wait
				// fails or an exception is thrown.
				cleanUpAction();
			}
		}

		private IRequestResult<T> ErrorResult<T>(ErrorResponse errorResponse, string logMessage)
		{
			logger.Error(logMessage);
			return RequestResult.Error<T>(errorResponse);
		}

		private IRequestResult<T> ErrorResult<T>(ErrorCode errorCode, string errorMessage, string logMessage)
		{
			logger.Error(logMessage);
			return RequestResult.Error<T>(errorCode, errorMessage);
		}

		private IRequestResult<T> FailureResult<T>(string message, string logMessage)
		{
			logger.Error(logMessage);
			return RequestResult.Failure<T>(message);
		}

		private IRequestResult<T> ServiceUnavailableResult<T>(string sprintrProjectId, string branchName)
		{
			logger.Error($"Repository service was unreachable when committing on project {sprintrProjectId} for branch '{branchName}'.");
			return RequestResult.ServiceUnavailable<T>("Repository service");
		}

		private IRequestResult<T> SuccessResult<T>(T value, string logMessage)
		{
			logger.Info(logMessage);

			return RequestResult.Success(value);
		}

		private IRequestResult<CommitProcessTracker> FailedConnectionResult(string sprintrProjectId, string branchName)
		{
			return ErrorResult<CommitProcessTracker>(ErrorCode.ServiceUnavailable,
					"Services responsible for committing are temporarily unreachable",
					$"External services used by repository service were unreachable when committing on project {sprintrProjectId} for branch '{branchName}'.");
		}

		private const int INTERVAL_IN_MILLISECONDS = 100;
		/// <summary>
		/// Used together with the interval for every task wait in this class: start, finish and
		/// cancel.
		/// </summary>
		private const int TIMEOUT_THRESHOLD = 200000; //3 minutes 20 seconds.

		private readonly ILogger logger;
		private readonly ICollaborationRepositoryService collaborationRepositoryService;
		private readonly ICollaborationTaskPerformer collaborationTaskPerformer;
		private readonly IKeepAliveNotifier keepAliveNotifier;
	}
}
