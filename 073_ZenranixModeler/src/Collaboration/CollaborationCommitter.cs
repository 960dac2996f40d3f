/*
 * Runs a commit against the repository service in two phases. StartCommit asks the connector to
 * start a commit task and waits for it through the task performer. It then turns the outcome into
 * a CommitProcessTracker, and for a collaboration branch it also starts a keep-alive loop and
 * stores that loop's cancel action and token on the tracker. The caller later passes the same
 * tracker to FinishCommit or CancelCommit, which schedule the matching task, wait for it and stop
 * the keep-alive afterwards. Failures when starting come back as request results, while failures
 * when finishing or cancelling are only logged.
 */
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using Zenranix.Common;
using Zenranix.Modeler.Properties;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
	[Service]
	public class CollaborationCommitter : ICollaborationCommitter
	{
		private readonly ILogger logger;
		private readonly IRepositoryServiceConnector repositoryServiceConnector;
		private readonly ICollaborationTaskPerformer collaborationTaskPerformer;
		private readonly IKeepAliveNotifier keepAliveNotifier;
		/// <summary>
		/// Both constants go unchanged to WaitForTaskCompletion for the start, finish and cancel
		/// tasks alike.
		/// </summary>
		private const int INTERVAL_IN_MILLISECONDS = 100;
		private const int TIMEOUT_THRESHOLD = 200000;


		public CollaborationCommitter(ILogManager logManager,
		                              IRepositoryServiceConnector repositoryServiceConnector,
		                              ICollaborationTaskPerformer collaborationTaskPerformer,
		                              IKeepAliveNotifier keepAliveNotifier)
		{
			logger = logManager.GetCurrentClassLogger();
			this.repositoryServiceConnector = repositoryServiceConnector;
			this.keepAliveNotifier = keepAliveNotifier;
			this.collaborationTaskPerformer = collaborationTaskPerformer;
		}

		public IRequestResult<CommitProcessTracker> StartCommit(string sprintrProjectId,
		                                                        string branchName)
		{
			// The task id comes back through the out parameter and is only used when the request
			// to start the task succeeded.
			var initiateCommitTaskResult = repositoryServiceConnector.StartCommit(sprintrProjectId, branchName,
			                                                                      out var startTaskId);
			if (!initiateCommitTaskResult.Successful)
			{
				return ServiceUnavailableResult<CommitProcessTracker>(sprintrProjectId, branchName);
			}

			var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(startTaskId, INTERVAL_IN_MILLISECONDS,
			                                                                  TIMEOUT_THRESHOLD,
			                                                                  out var errorResponse);
			// The check order matters. A failed status request means the repository service itself
			// was unreachable, and is reported first.
			if (RequestResult.IsServiceUnavailable(taskResult, out var _))
			{
				return ServiceUnavailableResult<CommitProcessTracker>(sprintrProjectId, branchName);
			}
			// A task that ends with the ServiceUnavailable error code means services behind the
			// repository service failed, which is reported as a separate connection error.
			if (RequestResult.IsSpecificError(taskResult, ErrorCode.ServiceUnavailable))
			{
				return FailedConnectionResult(sprintrProjectId, branchName);
			}

			// Everything else goes on here, including successful tasks and tasks that ended with a
			// Failed status.
			return GetStartCommitTaskResult(taskResult, sprintrProjectId, branchName, errorResponse);
		}

		private IRequestResult<CommitProcessTracker> GetStartCommitTaskResult(IRequestResult<JToken> taskResult,
		                                                                      string sprintrProjectId, string branchName,
		                                                                      ErrorResponse errorResponse)
		{
			var logMessage = $"on project {sprintrProjectId} for branch '{branchName}'";
			// A success whose token is null is treated as a failure too, since there would be
			// nothing to read the start result from.
			if (!RequestResult.IsSuccess(taskResult, out var successToken) || successToken == null)
			{
				// The detailed error path is used when the performer filled in an error response
				// for a failed task; otherwise a generic failure with the resource message is
				// returned.
				return errorResponse != null
				? ErrorResult<CommitProcessTracker>(
					errorResponse,
					$"Error response from Repository service when committing {logMessage}. {errorResponse.GetLogMessage()}")
				: FailureResult<CommitProcessTracker>(
					Resources.StartCommitTaskErrorMessage,
					$"Failed to commit {logMessage}.");
			}

			var startCommitTaskResult = successToken.ToObject<StartCommitTaskResult>();
			// A collaboration branch without a keep-alive token is rejected before any keep-alive
			// loop is started, so nothing is left running.
			if (startCommitTaskResult.IsCollaborationBranch && string.IsNullOrEmpty(startCommitTaskResult.KeepAliveToken))
				return FailureResult<CommitProcessTracker>(
					Resources.StartCommitTaskErrorMessage,
					$"Failed to commit {logMessage}: expected KeepAliveToken, but didn't receive one.");

			// For a branch that is not a collaboration branch, CancelKeepAlive and KeepAliveToken
			// keep their default values.
			var result = new CommitProcessTracker {IsCollaborationBranch = startCommitTaskResult.IsCollaborationBranch};
			if (startCommitTaskResult.IsCollaborationBranch)
			{
				// Start returns the action that stops the loop; keeping it on the tracker lets
				// finish or cancel stop it later.
				result.CancelKeepAlive = keepAliveNotifier.Start(startCommitTaskResult.KeepAliveToken);
				result.KeepAliveToken = startCommitTaskResult.KeepAliveToken;
			}

			return SuccessResult(result, $"Successfully committed {logMessage}.");
		}
		
		/// <summary>
		/// The result is not returned to the caller; a failure only shows up in the log.
		/// </summary>
		public void FinishCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			PerformAndValidateFinalizationTaskResult(
				sprintrProjectId,
				branchName,
				"finish commit",
				() =>
				{
					var invocationResult = repositoryServiceConnector.TryFinishCommit
						(sprintrProjectId, branchName, commitProcessTracker.KeepAliveToken, out var taskId);
					return (invocationResult, taskId);
				},
				commitProcessTracker.CancelKeepAlive);
		}

		public void CancelCommit(string sprintrProjectId, string branchName, CommitProcessTracker commitProcessTracker)
		{
			PerformAndValidateFinalizationTaskResult(
				sprintrProjectId,
				branchName,
				"cancel commit",
				() =>
				{
					var invocationResult = repositoryServiceConnector.TryCancelCommit
						(sprintrProjectId, branchName, commitProcessTracker.KeepAliveToken, out var taskId);
					return (invocationResult, taskId);
				},
				commitProcessTracker.CancelKeepAlive);	
		}
		
		/// <summary>
		/// Turns the outcome of a finish or cancel task into a log entry. Error code and message
		/// are added only when an error response came back.
		/// </summary>
		private void PerformAndValidateFinalizationTaskResult(string sprintrProjectId, string branchName,
			string taskDescription, Func<(bool success, long taskId)> scheduleTaskFunc,
			Action cleanUpAction)
		{
			(bool success, ErrorResponse error) = PerformCommitFinalizationTask(scheduleTaskFunc, cleanUpAction);

			if (!success)
			{
				var errorMessage = error != null
					? $"Error code: {error.GetErrorCode()}, error message: {error.ErrorMessage}."
					: string.Empty;
				var message = $"{sprintrProjectId}: Failed to {taskDescription} for branch '{branchName}'. {errorMessage}";
				LoggerUtil.Error(logger, message);
			}
		}

		/// <summary>
		/// Schedules the task, waits for it, and reports success together with any error response
		/// from the performer.
		/// </summary>
		private (bool success, ErrorResponse error) PerformCommitFinalizationTask(
			Func<(bool success, long taskId)> scheduleTaskFunc,
			Action cleanUpAction)
		{
			// The clean-up action is checked before anything is scheduled.
			Validate.ArgumentNotNull(cleanUpAction, nameof(cleanUpAction));

			// Because clean-up sits in finally, the keep-alive is stopped whether scheduling
			// fails, the wait fails or an exception escapes.
			try
			{
				(bool success, long taskId) = scheduleTaskFunc();
				if (!success)
				{
					// If the task could not be scheduled there is nothing to wait for, and no
					// error response is available.
					return (false, null);
				}

				var taskResult = collaborationTaskPerformer.WaitForTaskCompletion(taskId, INTERVAL_IN_MILLISECONDS,
					TIMEOUT_THRESHOLD, out var errorResponse);
				return (RequestResult.IsSuccess(taskResult), errorResponse);
			}
			finally
			{
				cleanUpAction();
			}
		}
		
		/// <summary>
		/// Each of these helpers logs its message and then builds the matching request result.
		/// </summary>
		private IRequestResult<T> ErrorResult<T>(ErrorResponse errorResponse, string logMessage)
		{
			LoggerUtil.Error(logger, logMessage);
			return RequestResult.Error<T>(errorResponse);
		}

		private IRequestResult<T> ErrorResult<T>(ErrorCode errorCode, string errorMessage, string logMessage)
		{
			LoggerUtil.Error(logger, logMessage);
			return RequestResult.Error<T>(errorCode, errorMessage);
		}

		private IRequestResult<T> FailureResult<T>(string message, string logMessage)
		{
			LoggerUtil.Error(logger, logMessage);
			return RequestResult.Failure<T>(message, null);
		}

		private IRequestResult<T> ServiceUnavailableResult<T>(string sprintrProjectId, string branchName)
		{
			LoggerUtil.Error(logger,
			                 $"Repository service was unreachable when committing on project {sprintrProjectId} for branch '{branchName}'.");
			return RequestResult.ServiceUnavailable<T>("Repository service");
		}

		private IRequestResult<T> SuccessResult<T>(T value, string logMessage)
		{
			LoggerUtil.Info(logger, logMessage);
			return RequestResult.Success(value);
		}

		private IRequestResult<CommitProcessTracker> FailedConnectionResult(string sprintrProjectId, string branchName)
		{
			var message = $"External services used by repository service were unreachable when committing on project {sprintrProjectId} for branch '{branchName}'.";
			return ErrorResult<CommitProcessTracker>(ErrorCode.ServiceUnavailable,
			                                       "Services responsible for committing are temporarily unreachable",
			                                       message);
		}
	}
}
