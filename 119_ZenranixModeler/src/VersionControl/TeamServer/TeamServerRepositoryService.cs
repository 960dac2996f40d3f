/*
 * Calls the repository REST service through RestSharp to list projects and to get a temporary Git
 * URL for one project. Both calls build their request and client from the injected factory and
 * execute synchronously. Each response then passes through HandleErrorResponseStates, which throws
 * TeamServerRepositoryServiceException on any failure, so Data is read only after every check has
 * passed. The project list maps each repository item to a SprintrProject and chooses the URL and
 * version control system by repository type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Git;
using RestSharp;

namespace Zenranix.Modeler.VersionControl.TeamServer
{
    [Service]
    public class TeamServerRepositoryService : ITeamServerRepositoryService
    {
        private readonly IRepositoryServiceFactory gitRepositoryServiceFactory;
        private readonly IRepositoryServiceErrorHandler errorHandler;
        private readonly ILogger logger;
        private const string getTemporaryGitUrlMethod = "temporary-git-url";

        public TeamServerRepositoryService(
            IRepositoryServiceFactory gitRepositoryServiceFactory,
            ILogManager logManager,
            IRepositoryServiceErrorHandler errorHandler)
        {
            this.gitRepositoryServiceFactory = gitRepositoryServiceFactory;
            this.errorHandler = errorHandler;
            logger = logManager.GetCurrentClassLogger();
        }

        public string GetTemporaryGitUrl(string projectId)
        {
            // The project id is placed directly into the path. For example, project id 42 produces
            // repositories/42/temporary-git-url, sent as a POST.
            var request = gitRepositoryServiceFactory.CreateRequest($"repositories/{projectId}/{getTemporaryGitUrlMethod}", Method.POST);
            var restClient = gitRepositoryServiceFactory.CreateClient();
            IRestResponse<TemporaryGitUrlResponse> response = restClient.Execute<TemporaryGitUrlResponse>(request);
            HandleErrorResponseStates(response, "Resolve repository Uri");
            return response.Data.TemporaryUrl;
        }

        public IReadOnlyList<SprintrProject> GetSprintrProjects()
        {
            var request = gitRepositoryServiceFactory.CreateRequest($"repositories/", Method.GET);
            var restClient = gitRepositoryServiceFactory.CreateClient();
            IRestResponse<GetRepositoriesResponse> response = restClient.Execute<GetRepositoriesResponse>(request);
            HandleErrorResponseStates(response, "Get repositories");
            // Each item becomes one project. The fifth argument is the negated hosted flag, and
            // the feature list always starts empty.
            return response.Data.Items.Select(p =>
            {
                var (repositoryUrl, vcsType) = ResolveMarketVersionControlSettings(p);
                return new SprintrProject(
                    p.ProjectId,
                    p.ProjectInfo.Name,
                    repositoryUrl,
                    p.ProjectInfo.Base64Thumbnail,
                    !p.IsZenranixHosted,
                    new List<SprintrConnector.Features.IFeature>(),
                    p.ProjectInfo.DeploymentURL,
                    vcsType
                );
            }).ToList();
        }

        [Obsolete("This zenranix git url scheme will be removed in future")]
        private (string repositoryUrl, VersionControlSystem vcsType) ResolveMarketVersionControlSettings(GetRepositoriesResponse.RepositoryItem repositoryItem)
        {
            // Anything that is not Git, which here means Svn, keeps the URL from the service and
            // is treated as Subversion.
            if (repositoryItem.Type != GetRepositoriesResponse.RepositoryType.Git)
            {
                return (repositoryItem.Url, VersionControlSystem.Subversion);
            }
            // Git items ignore the service URL and get a custom-scheme URL that ends in the
            // project id.
            var repositoryUrl = $"zenranix-git://api/{repositoryItem.ProjectId}";
            return (repositoryUrl, VersionControlSystem.Git);
        }

        /// <summary>
        /// Checks run in a fixed order (unavailable, transport error, then non-OK status), so each
        /// failure gets the most specific message. The first match throws, and a response that
        /// passes all three returns normally.
        /// </summary>
        private void HandleErrorResponseStates<T>(IRestResponse<T> response, String method)
        {
            if (RestServiceUtil.IsUnavailable(response))
            {
                LoggerUtil.WarnException(logger, $"Repository service was unavailable: {response.StatusCode}", response.ErrorException);
                throw new TeamServerRepositoryServiceException("Failed call to " + method + " as repository service is currently unavailable.", response.ErrorException);
            }
            if(response.ErrorException != null)
            {
                LoggerUtil.WarnException(logger, response.ErrorMessage, response.ErrorException);
                throw new TeamServerRepositoryServiceException(response.ErrorMessage, response.ErrorException);
            }
            if (!RestServiceUtil.IsOk(response.StatusCode))
            {
                var errorMessage = $"Request {method} failed with status {response.StatusCode}: {response.StatusDescription}";
                // The error handler receives the message and the full response before the
                // exception leaves this method.
                errorHandler.HandleErrorResponse(errorMessage, response);
                throw new TeamServerRepositoryServiceException($"Request {method} failed with status {response.StatusCode}: {response.StatusDescription}");
            }
        }
    }

    public class TeamServerRepositoryServiceException : Exception
    {
        public TeamServerRepositoryServiceException(string message) : base(message)
        {
        }

        public TeamServerRepositoryServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
