/*
 * Sends GET requests and turns their outcome into a Result instead of throwing. RequestFileAsync
 * sends each request through SendAsync, which adds the user agent and the caller's headers and
 * uses a new client from the factory. On a 407 answer it gives the configured proxy user name and
 * password to the proxy manager and sends the request once more. It then maps the final status:
 * 200 yields the body stream, 410 a service-gone failure, and any other status a connection
 * failure that names the status and reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.Utility.Network
{
    /// <summary>
    /// The base for clients that fetch from any address rather than from one service endpoint.
    /// Requests never throw: a failure comes back as a failed Result. When the proxy asks for
    /// authentication, the user's proxy credentials are set and the request is sent once more.
    /// </summary>
    public abstract class GenericHttpClient
    {
        protected readonly string serviceDisplayName;
        private readonly string userAgent;
        private readonly ProxySettings proxySettings;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;

        protected GenericHttpClient(string serviceDisplayName, string userAgent, ProxySettings proxySettings, IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager)
        {
            this.serviceDisplayName = serviceDisplayName;
            this.userAgent = userAgent;
            this.proxySettings = proxySettings;
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
        }

        /// <summary>
        /// Subclasses override this to supply their own headers; the base supplies none.
        /// </summary>
        protected virtual IList<(string Name, string Value)> GetHeaders()
        {
            return new List<(string Name, string Value)>();
        }

        /// <summary>
        /// The body of a 200 OK response as a stream, which the caller disposes.
        /// </summary>
        protected async Task<Result<Stream>> RequestFileAsync(Uri uri, IEnumerable<(string Name, string Value)> headers)
        {
            try
            {
                var response = await SendAsync(uri, headers).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    // The 407 response is disposed before the retry replaces it, so its connection
                    // is released.
                    response.Dispose();
                    webProxyManager.SetDefaultCredentials(proxySettings.UserName, proxySettings.Password);
                    // There is only one retry: if the proxy still answers 407, the switch below
                    // reports it as a connection failure with that status.
                    response = await SendAsync(uri, headers).ConfigureAwait(false);
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // The response is left undisposed here because the returned stream reads
                        // from its content.
                        return Result.Success(await response.Content.ReadAsStreamAsync().ConfigureAwait(false));
                    case HttpStatusCode.Gone:
                        response.Dispose();
                        return Result.Failure<Stream>(new ServiceGoneException(serviceDisplayName));
                    default:
                        response.Dispose();
                        return Result.Failure<Stream>(new ServiceConnectionException(serviceDisplayName, response.StatusCode, response.ReasonPhrase));
                }
            }
            catch (Exception exception)
            {
                // Any exception from the factory, from sending or from reading the stream becomes
                // a failed Result, so callers only have to check the Result.
                return Result.Failure<Stream>(exception);
            }
        }

        private Task<HttpResponseMessage> SendAsync(Uri uri, IEnumerable<(string Name, string Value)> headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, uri);
            // The user agent is added only when one is configured. TryAddWithoutValidation accepts
            // values that the typed header API would reject.
            if (!string.IsNullOrEmpty(userAgent))
                request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
            if (headers != null)
            {
                foreach (var (name, value) in headers)
                    request.Headers.TryAddWithoutValidation(name, value);
            }
            // ResponseHeadersRead completes as soon as the headers arrive, so the body is streamed
            // rather than buffered. A new client is taken from the factory for every send,
            // including the retry.
            return httpClientFactory.Create().SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
        }
    }
}
