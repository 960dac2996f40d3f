/*
 * Sends authenticated REST requests to the repository service whose base URI comes from the
 * RepositoryService setting. Branch operations go through TryPerformBranchRequest and
 * TryPerformRequest. These POST the request, classify the response as unavailable, failed or
 * successful, and record the outcome and any returned task ID on the request object. Callers then
 * poll GetTaskStatus with that ID. Listing collaboration branches and reading task status are GET
 * requests with their own error handling. Each request builds a new client and fetches the access
 * token again.
 */
namespace Zenranix.Modeler.Collaboration
{
	using Zenranix.Common;
	using Zenranix.Modeler.Collaboration.Requests;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Controls;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Rest;
	using Zenranix.Modeler.UserManagement;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Logging;
	using Zenranix.Modeler.MergeLib;
	using Zenranix.Modeler.Main;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Bson;
	using Newtonsoft.Json.Linq;
	using RestSharp;
	using System;
	using System.IO;
	using System.Net;
	using System.Security;
	using System.Windows.Forms;

	[Service]
	internal class RepositoryServiceConnector : IRepositoryServiceConnector
	{
		private readonly IRestClientFactory restClientFactory;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly ISignInManager signInManager;
		private readonly IRepositoryServiceErrorHandler errorHandler;
		private readonly ILogger logger;

		private readonly string repositoryUri;

		public RepositoryServiceConnector(IRestClientFactory restClientFactory, IModelerVersionProvider modelerVersionProvider, ISignInManager signInManager, IConfigurationProvider configurationProvider, IRepositoryServiceErrorHandler errorHandler)
		{
			this.restClientFactory = restClientFactory;
			this.modelerVersionProvider = modelerVersionProvider;
			this.signInManager = signInManager;
			this.errorHandler = errorHandler;
			this.logger = LogManager.GetCurrentClassLogger();

			// Read once in the constructor; this instance keeps the value for its lifetime.
			this.repositoryUri = configurationProvider.GetSetting("RepositoryService");
		}

		/// <summary>
		/// Returns false on a transport exception, on a status other than 200, 201 or 202, or on
		/// empty data. Error bodies go to the error handler, but unlike branch requests no
		/// unavailable state is recorded.
		/// </summary>
		public bool TryGetCollaborationBranches(out RepositoryBranchesEnvelope branchesEnvelope)
		{
			branchesEnvelope = null;

			IRestRequest request = this.CreateRequest("collaboration-branches", Method.GET);
			Zenranix.Modeler.Rest.IRestClient restClient = this.CreateClient();

			IRestResponse<RepositoryBranchesEnvelope> response = restClient.Execute<RepositoryBranchesEnvelope>(request);

			if (response.ErrorException != null)
			{
				LoggerUtil.WarnException(this.logger, "Exception when trying to retrieve branches", response.ErrorException);
				return false;
			}

			if (!IsOk(response.StatusCode))
			{
				this.HandleErrorResponse("Unexpected response when trying to retrieve branches", response);
				return false;
			}

			branchesEnvelope = response.Data;
			return branchesEnvelope != null;
		}

		public bool TrySetCollaboration(bool enable, string projectId, string branchName, out long taskId)
		{
			// One method serves both directions; only the endpoint name differs.
			string requestUri = enable ? "enable-collaboration" : "disable-collaboration";
			var request = this.TryPerformBranchRequest(projectId, branchName, requestUri);
			taskId = request.TaskId;

			return request.Successful;
		}

		public Result TryReadBranch(string projectId, string branchName, out long taskId)
		{
			// Keeps the service-unavailable failure, with its problem description, apart from any
			// other failure.
			var request = this.TryPerformBranchRequest(projectId, branchName, "read");
			taskId = request.TaskId;

			if (request.ServiceUnavailable)
			{
				return Result.Failure(ProblemDescriptions.CE0656__REPOSITORY_SERVICE_UNAVAILABLE);
			}

			return Result.Conditional(request.Successful, "Could not perform request");
		}

		public Result StartCommit(string projectId, string branchName, out long taskId)
		{
			object jsonBody = new { getKeepAliveToken = true };
			var request = this.TryPerformBranchRequest(projectId, branchName, "start-commit", jsonBody);
			taskId = request.TaskId;

			if (request.ServiceUnavailable)
			{
				return Result.Failure(ProblemDescriptions.CE0656__REPOSITORY_SERVICE_UNAVAILABLE);
			}

			return Result.Conditional(request.Successful, Zenranix.Modeler.Properties.Resources.StartCommitTaskErrorMessage);
		}

		public bool TryFinishCommit(string projectId, string branchName, string keepAliveToken, out long taskId)
		{
			object jsonBody = null;
			// The body is sent only with a non-empty token; otherwise the request carries no JSON
			// body at all.
			if (!string.IsNullOrEmpty(keepAliveToken))
			{
				jsonBody = new { karoto = keepAliveToken };
			}
			var request = this.TryPerformBranchRequest(projectId, branchName, "finish-commit", jsonBody);
			taskId = request.TaskId;
			return request.Successful;
		}

		public bool TryCancelCommit(string projectId, string branchName, string keepAliveToken, out long taskId)
		{
			object jsonBody = null;
			if (!string.IsNullOrEmpty(keepAliveToken))
			{
				jsonBody = new { karoto = keepAliveToken };
			}
			var request = this.TryPerformBranchRequest(projectId, branchName, "cancel-commit", jsonBody);
			taskId = request.TaskId;
			return request.Successful;
		}

		public bool TryCheckWorkingCopyOutdated(string projectId, string branchName, out long taskId)
		{ 
			var request = this.TryPerformBranchRequest(projectId, branchName, "check-working-copy");
			taskId = request.TaskId;
			return request.Successful;
		}

		public bool TryParkOutdatedWorkingCopy(string projectId, string branchName, out long taskId)
		{

			var request = this.TryPerformBranchRequest(projectId, branchName, "park-working-copy-changes");
			taskId = request.TaskId;
			return request.Successful;
		}

		public bool TrySendKeepAliveRequest(string keepAliveToken)
		{
			var sendKeepAliveRequest = new SendKeepAliveRequest(keepAliveToken);
			// A keep-alive request yields no task ID, so only its success flag is returned.
			this.TryPerformRequest(sendKeepAliveRequest, out _);

			return sendKeepAliveRequest.Successful;
		}

		/// <summary>
		/// TaskId is copied only when a response body was read, which happens exactly when the
		/// request succeeded. On any failure TaskId keeps the request's initial value.
		/// </summary>
		private BranchRequest TryPerformBranchRequest(string projectId, string branchName, string branchMethod, object jsonBody = null)
		{
			BranchRequest request = new BranchRequest(projectId, branchName, branchMethod, Method.POST, jsonBody);
			
			this.TryPerformRequest(request, out var response);
			if (response != null)
			{
				request.TaskId = response.TaskId;
			}

			return request;
		}

		/// <summary>
		/// Order matters here. The unavailable check runs first, so a 5xx status or a WebException
		/// sets ServiceUnavailable and skips the generic exception log. Other exceptions, statuses
		/// other than 200, 201 or 202, and empty bodies all leave Successful false.
		/// </summary>
		private void TryPerformRequest(CollaborationRequest collaborationRequest, out TaskResponse responseData)
		{
			responseData = null;

			IRestRequest request = this.CreateRequest(collaborationRequest.RequestUri, collaborationRequest.Method);
			if (collaborationRequest.JsonBody != null)
			{
				// The JSON format is set only when there is a body, so body-less POSTs send no
				// JSON content.
				request.RequestFormat = DataFormat.Json;
				request.AddJsonBody(collaborationRequest.JsonBody);
			}

			Zenranix.Modeler.Rest.IRestClient restClient = this.CreateClient();
			IRestResponse<TaskResponse> response = restClient.Execute<TaskResponse>(request);

			if (IsUnavailable(response))
			{
				LoggerUtil.WarnException(this.logger, $"Repository service was unavailable: {response.StatusCode}", response.ErrorException);
				collaborationRequest.ServiceUnavailable = true;
				return;
			}

			if (response.ErrorException != null)
			{
				LoggerUtil.WarnException(this.logger, collaborationRequest.ExceptionMessage, response.ErrorException);

				return;
			}

			if (!IsOk(response.StatusCode))
			{
				this.HandleErrorResponse(collaborationRequest.NotOkMessage, response);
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
			// The envelope starts as Failed, so a caller that reads it after a false return sees a
			// failed task rather than null.
			taskStatusEnvelope = new TaskStatusEnvelope
			{
				Status = TaskStatus.Failed,
			};

			IRestRequest request = this.CreateRequest($"tasks/{taskId}", Method.GET);
			Zenranix.Modeler.Rest.IRestClient restClient = this.CreateClient();
			IRestResponse<TaskStatusEnvelope> response = restClient.Execute<TaskStatusEnvelope>(request);

			if (response.ErrorException != null)
			{
				LoggerUtil.WarnException(this.logger, $"Exception when trying to get task status, id = {taskId}", response.ErrorException);
				return false;
			}

			if (!IsOk(response.StatusCode))
			{
				this.HandleErrorResponse($"Unexpected response when trying to get task status, id = {taskId}", response);
				return false;
			}

			if (response.Data == null)
			{
				LoggerUtil.Warn(this.logger, $"Payload of task id = {taskId} contained no data");
				return false;
			}

			taskStatusEnvelope = response.Data;
			return true;
		}

		/// <summary>
		/// When the response has content, the error handler parses it and the parsed error is
		/// discarded here; otherwise only the numeric status code is logged.
		/// </summary>
		private void HandleErrorResponse(string message, IRestResponse response)
		{
			if (!string.IsNullOrEmpty(response.Content))
			{
				this.errorHandler.HandleError(message, response.Content, out var errorResponse);
			}
			else
			{
				this.errorHandler.LogError(message, (int)response.StatusCode);
			}
		}

		private IRestRequest CreateRequest(string uri, Method method)
		{
			// The access token is fetched for every request, so a refreshed token is used without
			// rebuilding the connector.
			var authorizationToken = this.signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString();

			var request = new RestRequest(uri, method);
			request.AddHeader("Authorization", "Bearer " + authorizationToken);

			return request;
		}

		private Zenranix.Modeler.Rest.IRestClient CreateClient()
		{
			return this.restClientFactory.Create(
				this.repositoryUri,
				this.modelerVersionProvider.GetModelerUserAgent(),
				Zenranix.Modeler.Rest.JsonSerializer.CamelCase);
		}

		/// <summary>
		/// Only 200, 201 and 202 count as success; for example, 204 No Content takes the
		/// error-response path.
		/// </summary>
		private static bool IsOk(HttpStatusCode code)
		{
			return code == HttpStatusCode.OK || code == HttpStatusCode.Created || code == HttpStatusCode.Accepted;
		}

		private static bool IsUnavailable(IRestResponse response)
		{
			HttpStatusCode code = response.StatusCode;
			// Statuses 500 through 504 count as unavailable, and so does any WebException. For
			// example, 503 is unavailable, while 404 falls to the not-OK path.
			if (code >= HttpStatusCode.InternalServerError && code <= HttpStatusCode.GatewayTimeout)
			{
				return true;
			}

			if (response.ErrorException is WebException)
			{
				return true;
			}

			return false;
		}
	}
}
