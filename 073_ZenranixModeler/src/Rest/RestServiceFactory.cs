using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network.Rest;
using RestSharp;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;
using Zenranix.Modeler.Utility.Network;

namespace Zenranix.Modeler.Rest
{
    [Service]
    internal class RestServiceFactory : IRestServiceFactory
    {
        private readonly IRestClientFactory restClientFactory;
        private readonly ISignInManager signInManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public RestServiceFactory(IRestClientFactory restClientFactory, ISignInManager signInManager,
            IConfigurationProvider configurationProvider, IModelerVersionProvider modelerVersionProvider)
        {
            this.restClientFactory = restClientFactory;
            this.signInManager = signInManager;
            this.configurationProvider = configurationProvider;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        /// <summary>
        /// The base URL comes from the configuration setting named by the key. Every client sends
        /// the modeler user agent and serializes JSON in camel case.
        /// </summary>
        public Utility.Network.Rest.IRestClient CreateClient(string configurationKey)
        {
            return new RestSharpRestClient(configurationProvider.GetSetting(configurationKey),
                    modelerVersionProvider.GetModelerUserAgent(), JsonSerializer.CamelCase);
        }

        /// <summary>
        /// The client the callers of CreateClient use (RestResponse results of any type), over a RestSharp client
        /// that reads JSON with the given serializer; restClientFactory's clients give IRestResponse of new()-able types only.
        /// </summary>
        private sealed class RestSharpRestClient : Utility.Network.Rest.IRestClient
        {
            private readonly RestSharp.RestClient client;

            public RestSharpRestClient(string baseUrl, string userAgent, JsonSerializer jsonSerializer)
            {
                client = new RestSharp.RestClient(baseUrl) { UserAgent = userAgent };
                client.AddHandler("application/json", () => jsonSerializer);
            }

            public RestResponse<TResponse> Execute<TResponse>(RestRequest request) => (RestResponse<TResponse>)client.Execute<TResponse>(request);

            public RestResponse Execute(RestRequest request) => (RestResponse)client.Execute(request);

            public async System.Threading.Tasks.Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request) =>
                (RestResponse<TResponse>)await client.ExecuteAsync<TResponse>(request).ConfigureAwait(false);
        }

        /// <summary>
        /// isSilentTokenRetrieval picks the silent sign-in retrieval instead of the regular one.
        /// Either way the token goes into a Bearer Authorization header on a new request for the
        /// given URI and method.
        /// </summary>
        public RestRequest CreateRequest(string uri, Method method, bool isSilentTokenRetrieval = false)
        {
            var accessToken =
                (isSilentTokenRetrieval ? signInManager.RetrieveAccessTokenSilently() : signInManager.RetrieveAccessToken())
                .ValueOrDefault().ToUnsecuredString();
            var request = new RestRequest(uri, method);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            return request;
        }
    }
}
