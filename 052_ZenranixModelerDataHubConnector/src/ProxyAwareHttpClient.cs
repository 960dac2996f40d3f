/*
 * Sends web requests and, when a proxy answers 407, hands the configured credentials to the proxy
 * manager and sends the request once more. RequestAsync passes a request factory to
 * GetWithProxyAsync so the request can be rebuilt for that retry. An error reply that carries a
 * response is returned instead of thrown, so callers read its status code.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using Zenranix.Modeler.Utility;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Security;
    using System.Threading.Tasks;

    internal class ProxyAwareHttpClient : IProxyAwareHttpClient
    {
        private readonly ProxySettings proxySettings;
        private readonly IWebProxyManager webProxyManager;

        public ProxyAwareHttpClient(ProxySettings proxySettings, IWebProxyManager webProxyManager)
        {
            this.proxySettings = proxySettings;
            this.webProxyManager = webProxyManager;
        }

        public async Task<HttpWebResponse> RequestAsync(Uri uri, string userAgent = null,
            IEnumerable<(string key, string value)> headers = null)
        {
            Func<HttpWebRequest> createRequest = () =>
            {
                var request = WebRequest.CreateHttp(uri);

                headers?.ForEach(header => request.Headers.Add(header.key, header.value));

                if (!string.IsNullOrEmpty(userAgent))
                {
                    request.UserAgent = userAgent;
                }

                return request;
            };

            // Each invocation builds a new request object, so the retry does not reuse a
            // request that was already sent.
            return (HttpWebResponse)await GetWithProxyAsync(() => createRequest().GetResponseAsync());
        }

        private async Task<WebResponse> GetWithProxyAsync(Func<Task<WebResponse>> func)
        {
            try
            {
                return await func();
            }
            catch (WebException ex) when (IsProxyAuthenticationRequired(ex))
            {
                var password = proxySettings.Password;
                // Credentials are set only after a 407 and before the single retry; if the retry
                // throws, that exception leaves the method, because the next catch clause does not
                // handle exceptions raised inside this one.
                webProxyManager.SetDefaultCredentials(proxySettings.UserName, password);
                return await func();
            }
            catch (WebException webException) when (webException.Response != null)
            {
                // Any other web failure with a response, such as a 404 or 500, becomes the result;
                // failures without a response propagate unchanged.
                return webException.Response;
            }
        }

        /// <summary>
        /// Walks the inner-exception chain, at most 1000 levels, looking for a web response with
        /// status 407.
        /// </summary>
        private static bool IsProxyAuthenticationRequired(Exception ex)
        {
            const int maxDepth = 1000;

            var innerException = ex;
            var depth = 0;
            while (innerException != null && depth++ < maxDepth)
            {
                if (innerException is WebException webException &&
                    webException.Response is HttpWebResponse httpWebResponse &&
                    httpWebResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    return true;
                }

                innerException = innerException.InnerException;
            }

            return false;
        }
    }
}
