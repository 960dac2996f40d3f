/*
 * Creates REST clients and requests for the repository service. The service address comes from the
 * "RepositoryService" configuration setting, which is read once at construction. Each client also
 * carries the modeler user agent and uses camel-case JSON, and each request carries the signed-in
 * user's access token as a bearer header.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    using System.Security;
    using RestSharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Rest;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// A factory that creates rest clients for the repository service.
    /// </summary>
    [Service]
    class RepositoryServiceFactory : IRepositoryServiceFactory
    {
        readonly IRestClientFactory restClientFactory;
        readonly ISignInManager signInManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        readonly string repositoryUri;

        public RepositoryServiceFactory(
            IRestClientFactory restClientFactory,
            ISignInManager signInManager,
            IConfigurationProvider configurationProvider,
            IModelerVersionProvider modelerVersionProvider)
        {
            this.restClientFactory = restClientFactory;
            this.signInManager = signInManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.repositoryUri = configurationProvider.GetSetting("RepositoryService");
        }

        public Rest.IRestClient CreateClient()
        {
            return this.restClientFactory.Create(this.repositoryUri, modelerVersionProvider.GetModelerUserAgent(), Rest.JsonSerializer.CamelCase);
        }

        public IRestRequest CreateRequest(string uri, Method method, bool isSilentTokenRetrieval = false)
        {
            // The flag chooses between the silent and the regular token retrieval on the sign-in
            // manager. The token is then turned into a plain string for the header.
            var unsecuredToken = (isSilentTokenRetrieval ? signInManager.RetrieveAccessTokenSilently() : signInManager.RetrieveAccessToken())
                .ValueOrDefault().ToUnsecuredString();

            var request = new RestRequest(uri, method);
            request.AddHeader("Authorization", "Bearer " + unsecuredToken);
            return request;
        }
    }
}
