/*
 * Creates RestClient instances, each wrapping a new RestSharpClient bound to the given base URL
 * and user agent. That client is configured with a JSON serializer accepting three JSON content
 * types. The settings, proxy, censoring and decryption services are shared by every client made
 * here, so proxy and logging behaviour is the same across them. Snake case is the default naming
 * unless a serializer is passed in.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Security;

namespace Zenranix.Modeler.Rest
{
    [Service]
    internal class RestClientFactory : IRestClientFactory
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IWebProxyManager webProxyManager;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IUrlCensor urlCensor;
        private readonly IDataProtector dataProtector;

        public RestClientFactory(
            IModelerSettingsManager modelerSettingsManager,
            IWebProxyManager webProxyManager,
            IHttpClientFactory httpClientFactory,
            IUrlCensor urlCensor,
            IDataProtector dataProtector
        )
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.webProxyManager = webProxyManager;
            this.httpClientFactory = httpClientFactory;
            this.urlCensor = urlCensor;
            this.dataProtector = dataProtector;
        }

        public IRestClient Create(string baseUrl, string userAgent)
        {
            return Create(baseUrl, userAgent, JsonSerializer.SnakeCase);
        }

        public IRestClient Create(string baseUrl, string userAgent, JsonSerializer jsonSerializer)
        {
            // The serializer is supplied as a factory lambda, so each time RestSharp calls it a
            // new RestJsonSerializer is built over the same content types and JSON serializer.
            var client = new RestSharpClient(httpClientFactory, baseUrl, userAgent,
                                            config => config.UseSerializer(() => new RestJsonSerializer(contentTypes, jsonSerializer)));

            return new RestClient(modelerSettingsManager, webProxyManager, client, urlCensor, dataProtector);
        }

        /// <summary>
        /// A static field initializer runs when the type initializes, before any Create call, so
        /// the list is ready even though it is declared after its use. Matching against it ignores
        /// case.
        /// </summary>
        private static readonly string[] contentTypes = ["application/json", "application/jwk-set+json", "text/json"];
    }
}
