/*
 * Wraps the repository service's REST endpoints for collaboration. Listing branches and polling
 * task status read typed data directly. Every branch operation is a POST through
 * TryPerformBranchRequest, which hands back the started task's ID for later polling.
 * TryPerformRequest executes each call and classifies the response as unavailable, exception,
 * non-OK status, empty or successful. It records the outcome by setting flags on the request
 * object rather than returning it, and failures are logged or passed to the shared error handler.
 */
using Zenranix.Modeler.Collaboration.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl;
using RestSharp;
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    ///  ICollaborationRepositoryService uses the Zenranix repository service to handle repository requests.
    /// </summary>
    [Service]
    internal class CollaborationRepositoryService : ICollaborationRepositoryService
    {
        private readonly IRepositoryServiceFactory repositoryServiceFactory;
        private readonly Zenranix.Modeler.RepositoryService.IRepositoryServiceErrorHandler errorHandler;
        private readonly Utility.Logging.ILogger logger;

        public CollaborationRepositoryService(
            IRepositoryServiceFactory repositoryServiceFactory,
            Zenranix.Modeler.RepositoryService.IRepositoryServiceErrorHandler errorHandler)
        {
            this.repositoryServiceFactory = repositoryServiceFactory;
            this.errorHandler = errorHandler;
            logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// A transport exception is logged as a warning, a non-OK status goes to the error handler,
        /// and an empty body returns false with a null envelope.
        /// </summary>
        public bool TryGetCollaborationBranches(out RepositoryBranchesEnvelope branchesEnvelope)
        {
            branchesEnvelope = null;

            var request = repositoryServiceFactory.CreateRequest("collaboration-branches");

            var response = repositoryServiceFactory.CreateClient().Execute<RepositoryBranchesEnvelope>(request);

            if (response.ErrorException != null)
            {
                LoggerUtil.WarnException(logger, "Exception when trying to retrieve branches", response.ErrorException);
                return false;
            }
            if (!response.StatusCode.IsOk())
            {
                errorHandler.HandleErrorResponse("Unexpected response when trying to retrieve branches", response);
                return false;
            }

            branchesEnvelope = response.Data;

            return branchesEnvelope != null;
        }

        /// <summary>
        /// The flag only picks which endpoint is posted to; no request body is sent.
        /// </summary>
        public bool TrySetCollaboration(bool enable, string projectId, string branchName, out long taskId)
        {
            var branchMethod = enable ? "enable-collaboration" : "disable-collaboration";

            var request = TryPerformBranchRequest(projectId, branchName, branchMethod);

            taskId = request.TaskId;
            return request.Successful;
        }

        /// <summary>
        /// Unavailability gets its own failure message, so callers can tell it apart from other
        /// failures. taskId is assigned even when the request failed, so it is meaningful only on
        /// success.
        /// </summary>
        public Result TryReadBranch(string projectId, string branchName, out long taskId)
        {
            var request = TryPerformBranchRequest(projectId, branchName, "read");

            taskId = request.TaskId;

            if (request.ServiceUnavailable)
            {
                return Result.Failure("Repository service is unavailable");
            }

            return Result.Conditional(request.Successful, "Could not perform request");
        }

        public Result StartCommit(string projectId, string branchName, out long taskId)
        {
            // This body asks the service to make sure the branch is a collaboration branch before
            // it starts the commit.
            object json = new
            {
                ensureIsCollaborationBranch = true
            };

            var request = TryPerformBranchRequest(projectId, branchName, "start-commit", json);

            taskId = request.TaskId;

            if (request.ServiceUnavailable)
            {
                return Result.Failure("Repository service is unavailable");
            }

            return Result.Conditional(request.Successful, Resources.StartCommitTaskErrorMessage);
        }

        public bool TryFinishCommit(string projectId, string branchName, string keepAliveToken, out long taskId)
        {
            object json = null;
            // The keep-alive token is sent only when it is non-empty; otherwise the POST has no
            // body. TryCancelCommit follows the same rule.
            if (!string.IsNullOrEmpty(keepAliveToken))
            {
                json = new
                {
                    keepAliveToken
                };
            }

            var request = TryPerformBranchRequest(projectId, branchName, "finish-commit", json);

            taskId = request.TaskId;
            return request.Successful;
        }

        public bool TryCancelCommit(string projectId, string branchName, string keepAliveToken, out long taskId)
        {
            object json = null;
            if (!string.IsNullOrEmpty(keepAliveToken))
            {
                json = new
                {
                    keepAliveToken
                };
            }

            var request = TryPerformBranchRequest(projectId, branchName, "cancel-commit", json);

            taskId = request.TaskId;
            return request.Successful;
        }

        public bool TryCheckWorkingCopyOutdated(string projectId, string branchName, out long taskId)
        {
            var request = TryPerformBranchRequest(projectId, branchName, "check-working-copy");

            taskId = request.TaskId;
            return request.Successful;
        }

        public bool TryParkOutdatedWorkingCopy(string projectId, string branchName, out long taskId)
        {
            var request = TryPerformBranchRequest(projectId, branchName, "park-working-copy-changes");

            taskId = request.TaskId;
            return request.Successful;
        }

        /// <summary>
        /// Only the request's success flag is used; the response data is discarded.
        /// </summary>
        public bool TrySendKeepAliveRequest(string keepAliveToken)
        {
            SendKeepAliveRequest request = new SendKeepAliveRequest(keepAliveToken);
            TryPerformRequest(request, out _);

            return request.Successful;
        }

        /// <summary>
        /// If the response carries no usable data, TaskId keeps whatever value BranchRequest
        /// already holds, and Successful stays false.
        /// </summary>
        private BranchRequest TryPerformBranchRequest(string projectId, string branchName, string branchMethod, object jsonBody = null)
        {
            var request = new BranchRequest(projectId, branchName, branchMethod, Method.POST, jsonBody);

            TryPerformRequest(request, out var responseData);

            if (responseData != null)
            {
                request.TaskId = responseData.TaskId;
            }

            return request;
        }

        /// <summary>
        /// Order matters. Unavailability is checked first, so such responses set ServiceUnavailable
        /// instead of being logged as an exception or passed to the error handler. Successful is
        /// set only when a non-null body was parsed, so any other outcome leaves it false.
        /// </summary>
        private void TryPerformRequest(CollaborationRequest collaborationRequest, out TaskResponse responseData)
        {
            responseData = null;

            var restRequest = repositoryServiceFactory.CreateRequest(collaborationRequest.RequestUri, collaborationRequest.Method);

            // Content is serialized as JSON only when a body was supplied.
            if (collaborationRequest.JsonBody != null)
            {
                restRequest.RequestFormat = DataFormat.Json;
                restRequest.AddJsonBody(collaborationRequest.JsonBody);
            }

            var response = repositoryServiceFactory.CreateClient().Execute<TaskResponse>(restRequest);

            if (response.IsUnavailable())
            {
                LoggerUtil.WarnException(logger, $"Repository service was unavailable: {response.StatusCode}",
                    response.ErrorException);
                collaborationRequest.ServiceUnavailable = true;
                return;
            }

            if (response.ErrorException != null)
            {
                LoggerUtil.WarnException(logger, collaborationRequest.ExceptionMessage, response.ErrorException);
                return;
            }
            if (!response.StatusCode.IsOk())
            {
                errorHandler.HandleErrorResponse(collaborationRequest.NotOkMessage, response);
                return;
            }

            if (response.Data == null)
            {
                return;
            }

            responseData = response.Data;
            collaborationRequest.Successful = true;
        }

        public bool GetTaskStatus(long taskId, out TaskStatusEnvelope taskStatusEnvelope)
        {
            // Pre-set to Failed so that a caller reading the envelope after a false return sees a
            // failed task rather than null.
            taskStatusEnvelope = new TaskStatusEnvelope { Status = TaskStatus.Failed };

            var request = repositoryServiceFactory.CreateRequest($"tasks/{taskId}");

            var response = repositoryServiceFactory.CreateClient().Execute<TaskStatusEnvelope>(request);

            if (response.ErrorException != null)
            {
                LoggerUtil.WarnException(logger, $"Exception when trying to get task status, id = {taskId}", response.ErrorException);
                return false;
            }
            if (!response.StatusCode.IsOk())
            {
                errorHandler.HandleErrorResponse($"Unexpected response when trying to get task status, id = {taskId}", response);
                return false;
            }

            // A 200 response with no parsable body counts as a failed poll.
            if (response.Data == null)
            {
                LoggerUtil.Warn(logger, $"Payload of task id = {taskId} contained no data");
                return false;
            }

            taskStatusEnvelope = response.Data;
            return true;
        }
    }
}
