/*
 * Polls the repository service for a task's status until the task stops running, sleeping between
 * polls for the wait times the delay manager yields. Outcomes are mapped as follows: a failed
 * status request gives a service-unavailable result, and running out of wait times gives a timeout
 * failure. A task that reports Failed gives a failure plus an error response from the error
 * handler, and any other final status gives success with the task's result token. The whole wait
 * blocks the calling thread.
 */
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Collaboration
{
    [Service]
    public class CollaborationTaskPerformer : ICollaborationTaskPerformer
    {
        private readonly IRepositoryServiceConnector repositoryServiceConnector;
        private readonly IRepositoryServiceErrorHandler errorHandler;
        private readonly ITaskDelayManager taskDelayManager;
        private readonly ILogger logger;

        public CollaborationTaskPerformer(IRepositoryServiceConnector repositoryServiceConnector,
                                          IRepositoryServiceErrorHandler errorHandler,
                                          ITaskDelayManager taskDelayManager,
                                          ILogManager logManager)
        {
            this.repositoryServiceConnector = repositoryServiceConnector;
            this.errorHandler = errorHandler;
            this.taskDelayManager = taskDelayManager;
            logger = logManager.GetCurrentClassLogger();
        }

        public IRequestResult<JToken> WaitForTaskCompletion(long taskId, int intervalInMilliseconds, int timeoutThreshold,
            out ErrorResponse errorResponse)
        {
            // The wait-time sequence is read lazily, one value per poll, and disposed when the
            // method returns.
            using (var delayEnumerator =
                taskDelayManager.GetWaitTimes(intervalInMilliseconds, timeoutThreshold, 10 * 1000).GetEnumerator())
            {
                // Set to null first, so every outcome except a Failed task leaves it null.
                errorResponse = null;

                bool getStatusResult;
                TaskStatusEnvelope taskStatus;
                // Status is fetched before any delay, so a task that has already finished returns
                // without waiting.
                while ((getStatusResult = repositoryServiceConnector.GetTaskStatus(taskId, out taskStatus)) &&
                       taskStatus.Status == TaskStatus.Running)
                {
                    // Each pass uses the next wait time. When none are left, the task counts as
                    // timed out even though it may still be running.
                    if (delayEnumerator.MoveNext())
                    {
                        // Blocks synchronously rather than awaiting, because the method itself is
                        // synchronous.
                        Task.Delay(delayEnumerator.Current).GetAwaiter().GetResult();
                    }
                    else
                    {
                        LoggerUtil.Error(logger, "Failed to retrieve task status (timeout).");
                        return
                            RequestResult.Failure<JToken
                            >("Failed to retrieve task status (timeout).", null);
                    }
                }

                // The loop ended either because the status request failed or because the task is
                // no longer running.
                if (!getStatusResult)
                {
                    LoggerUtil.Error(logger, "Failed to retrieve task status (request failed).");
                    return
                        RequestResult.ServiceUnavailable<JToken
                        >("Repository service");
                }

                if (taskStatus.Status == TaskStatus.Failed)
                {
                    var errorMessage = $"Task with ID {taskId} failed";
                    // The error handler turns the task's result token into the error response that
                    // callers log or return.
                    errorHandler.HandleError(errorMessage, taskStatus.Result, out errorResponse);
                    return
                        RequestResult.Failure<JToken
                        >(
                            errorMessage, null);
                }

                // Any final status other than Failed counts as success.
                return RequestResult.Success(taskStatus.Result);
            }
        }
    }
}
