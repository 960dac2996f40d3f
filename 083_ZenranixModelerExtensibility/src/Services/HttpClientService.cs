/*
 * Gives extensions a wrapper around an HttpClient made by the IDE's own client factory. The
 * wrapper exposes only the underlying client's timeout, SendAsync and Dispose.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using IHttpClientFactory = Zenranix.Modeler.Utility.Network.IHttpClientFactory;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Gives extensions HTTP clients made by the IDE's own client factory, so their requests go the
    /// way the IDE's do (its proxy settings included).
    /// </summary>
    [Service]
    public class HttpClientService : IHttpClientService
    {
        private readonly IHttpClientFactory httpClientFactory;

        public HttpClientService(IHttpClientFactory httpClientFactory)
        {
            this.httpClientFactory = httpClientFactory;
        }

        public IHttpClient CreateHttpClient()
        {
            // Every call creates a new client. The extension owns it and releases it by disposing
            // the wrapper.
            return new ExtensionHttpClient(httpClientFactory.Create());
        }

        private sealed class ExtensionHttpClient : IHttpClient
        {
            private readonly HttpClient httpClient;

            public ExtensionHttpClient(HttpClient httpClient)
            {
                this.httpClient = httpClient;
            }

            public TimeSpan Timeout
            {
                get => httpClient.Timeout;
                // HttpClient throws InvalidOperationException if Timeout is changed after the
                // client has sent its first request.
                set => httpClient.Timeout = value;
            }

            /// <summary>
            /// Forwarded unchanged, cancellation token included.
            /// </summary>
            public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken = default) =>
                httpClient.SendAsync(request, cancellationToken);

            /// <summary>
            /// Disposes the factory-made client, so the wrapper can't send anything afterward.
            /// </summary>
            public void Dispose() => httpClient.Dispose();
        }
    }
}
