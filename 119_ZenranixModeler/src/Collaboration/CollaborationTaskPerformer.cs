/*
 * Turns an asynchronous repository-service task into a blocking call. It polls the task's status
 * until the task stops running, the wait schedule runs out, or a poll fails.
 */
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Collaboration
{
    [Service]
    public class CollaborationTaskPerformer : ICollaborationTaskPerformer
    {
        private readonly ICollaborationRepositoryService collaborationRepositoryService;
        private readonly IRepositoryServiceErrorHandler errorHandler;
        private readonly ITaskDelayManager taskDelayManager;
        private readonly Utility.Logging.ILogger logger;

        public CollaborationTaskPerformer(
            ICollaborationRepositoryService collaborationRepositoryService,
            IRepositoryServiceErrorHandler errorHandler,
            ITaskDelayManager taskDelayManager,
            ILogManager logManager)
        {
            this.collaborationRepositoryService = collaborationRepositoryService;
            this.errorHandler = errorHandler;
            this.taskDelayManager = taskDelayManager;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns ServiceUnavailable when a status poll fails, and a failure without error details
        /// on timeout. A failed task returns a failure plus errorResponse; any other final result
        /// is success with the task's result token. Every status other than Running or Failed
        /// counts as complete.
        /// </summary>
        public IRequestResult<JToken> WaitForTaskCompletion(long taskId, int intervalInMilliseconds, int timeoutThreshold, out ErrorResponse errorResponse)
        {
            // The delay schedule comes from ITaskDelayManager. Each poll that still finds the task
            // Running consumes one wait time, and running out of wait times is the timeout.
            var waitTimeEnumerator = taskDelayManager.GetWaitTimes(intervalInMilliseconds, timeoutThreshold, 10000).GetEnumerator();

            using (waitTimeEnumerator)
            {
                errorResponse = null;
                bool statusRetrieved;
                TaskStatusEnvelope taskStatusEnvelope;
                // The loop exits when a poll fails or the task leaves Running; statusRetrieved
                // records which of the two happened.
                while ((statusRetrieved = collaborationRepositoryService.GetTaskStatus(taskId, out taskStatusEnvelope)) &&
                    taskStatusEnvelope.Status == TaskStatus.Running)
                {
                    if (waitTimeEnumerator.MoveNext())
                    {
                        // Blocks the calling thread synchronously for the delay.
                        Task.Delay(waitTimeEnumerator.Current).GetAwaiter().GetResult();
                    }
                    else
                    {
                        LoggerUtil.Error(logger, "Failed to retrieve task status (timeout).");
                        return RequestResult.Failure<JToken>("Failed to retrieve task status (timeout).", null);
                    }
                }

                if (!statusRetrieved)
                {
                    LoggerUtil.Error(logger, "Failed to retrieve task status (request failed).");
                    return RequestResult.ServiceUnavailable<JToken>("Repository service");
                }

                // The error handler extracts error details from the task's result into
                // errorResponse for the caller.
                if (taskStatusEnvelope.Status == TaskStatus.Failed)
                {
                    var message = $"Task with ID {taskId} failed";
                    errorHandler.HandleError(message, taskStatusEnvelope.Result, out errorResponse);
                    return RequestResult.Failure<JToken>(message, null);
                }

                // task complete
                return RequestResult.Success(taskStatusEnvelope.Result);
            }
        }
    }
}
