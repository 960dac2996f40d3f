/*
 * Creates IRestClient instances, each wrapping a new RestSharpClient for the given base URL. All
 * of them share the factory's settings manager, proxy manager and URL censor. Construction and
 * Configure happen together here, so callers always get a client with its JSON handlers
 * registered.
 */
namespace Zenranix.Modeler.Rest
{
    using Zenranix.Modeler.Main;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Logging;

    [Service]
    internal class RestClientFactory : IRestClientFactory
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IWebProxyManager webProxyManager;
        private readonly IUrlCensor urlCensor;

        public RestClientFactory(IModelerSettingsManager modelerSettingsManager, IWebProxyManager webProxyManager, IUrlCensor urlCensor)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.webProxyManager = webProxyManager;
            this.urlCensor = urlCensor;
        }

        /// <summary>
        /// Uses snake-case JSON when no serializer is given.
        /// </summary>
        public IRestClient Create(string baseUrl, string userAgent)
        {
            return this.Create(baseUrl, userAgent, JsonSerializer.SnakeCase);
        }

        public IRestClient Create(string baseUrl, string userAgent, JsonSerializer jsonSerializer)
        {
            // Each call makes a new underlying client, so base URL, user agent and handlers are
            // not shared between the clients returned.
            var restSharpClient = new RestSharpClient(baseUrl);
            var restClient = new RestClient(modelerSettingsManager, webProxyManager, restSharpClient, urlCensor, userAgent);
            restClient.Configure(jsonSerializer);
            return restClient;
        }
    }
}
