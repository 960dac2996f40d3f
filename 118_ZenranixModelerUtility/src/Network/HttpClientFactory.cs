using System.Net.Http;

namespace Zenranix.Modeler.Utility.Network
{
    /// <summary>
    /// Hands out HttpClients over one shared handler, so connections are pooled across clients. The
    /// handler goes through the system's default proxy, whose credentials IWebProxyManager sets.
    /// </summary>
    [Service]
    public class HttpClientFactory : IHttpClientFactory
    {
        private readonly Lazy<HttpMessageHandler> handler = new Lazy<HttpMessageHandler>(() => new HttpClientHandler());

        /// <summary>
        /// Disposing the client leaves the shared handler open.
        /// </summary>
        public HttpClient Create()
        {
            return new HttpClient(handler.Value, disposeHandler: false);
        }

        public HttpMessageHandler GetHttpMessageHandler()
        {
            return handler.Value;
        }
    }
}
