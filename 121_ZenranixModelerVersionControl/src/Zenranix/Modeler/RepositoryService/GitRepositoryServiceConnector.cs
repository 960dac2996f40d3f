/*
 * Asks the repository service for temporary git access to a project and returns the URL and
 * credentials. It POSTs to repositories/{projectId}/temporary-git-url and deserializes the reply.
 * Errors in the response go through RestServiceUtil.HandleErrorResponseStates, with ErrorResponse
 * as the body type, before the data is returned.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl;
using Newtonsoft.Json;
using RestSharp;

namespace Zenranix.Modeler.RepositoryService
{
    [Service]
    internal class GitRepositoryServiceConnector : IGitRepositoryServiceConnector
    {
        private readonly IRepositoryServiceFactory restServiceFactory;
        private readonly ILogger logger;

        public GitRepositoryServiceConnector(IRepositoryServiceFactory restServiceFactory)
        {
            this.restServiceFactory = restServiceFactory;
            logger = LogManager.GetCurrentClassLogger();
        }

        public TemporaryGitAccessInfo GetTemporaryGitAccessInfo(string projectId, bool isSilentSignInTokenRetrieval = false)
        {
            // The silent sign-in flag is passed unchanged to the request factory, which decides
            // its effect.
            var request = restServiceFactory.CreateRequest(
                $"repositories/{projectId}/temporary-git-url",
                Method.POST,
                isSilentSignInTokenRetrieval);

            var response = restServiceFactory.CreateClient()
                .Execute<TemporaryGitAccessInfo>(request);

            // The label names this call in logs and errors; response.Data is read only after this
            // check.
            RestServiceUtil.HandleErrorResponseStates<ErrorResponse>(response, "RepositoryService/GetTemporaryGitUrl", logger);

            return response.Data;
        }
    }

    public sealed class TemporaryGitAccessInfo
    {
        // The app's REST client asks a response type for a parameterless constructor.
        public TemporaryGitAccessInfo()
        {
        }

        /// <summary>
        /// Json.NET fills the values through this constructor, matching parameters to JSON property
        /// names. With the parameterless constructor both properties stay null, since they have no
        /// setters.
        /// </summary>
        [JsonConstructor]
        public TemporaryGitAccessInfo(string temporaryUrl, TemporaryGitCredentials credentials)
        {
            TemporaryUrl = temporaryUrl;
            Credentials = credentials;
        }

        public string TemporaryUrl { get; }

        /// <summary>
        /// Required.Always makes deserialization fail when credentials are missing or null, while
        /// TemporaryUrl may be absent.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public TemporaryGitCredentials Credentials { get; }
    }

    public sealed class TemporaryGitCredentials
    {
        [JsonConstructor]
        public TemporaryGitCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Both credential fields must be present and non-null in the JSON.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string Username { get; }

        [JsonProperty(Required = Required.Always)]
        public string Password { get; }
    }
}
