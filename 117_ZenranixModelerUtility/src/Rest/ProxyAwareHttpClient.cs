using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Utility.Rest
{
    /// <summary>
    /// Sends GET requests and retries once with proxy credentials when the proxy asks for
    /// authentication.
    /// </summary>
    internal class ProxyAwareHttpClient : IProxyAwareHttpClient
    {
        private readonly ProxySettings proxySettings;
        private readonly IWebProxyManager webProxyManager;

        public ProxyAwareHttpClient(ProxySettings proxySettings, IWebProxyManager webProxyManager)
        {
            this.proxySettings = proxySettings;
            this.webProxyManager = webProxyManager;
        }

        public async Task<HttpWebResponse> RequestAsync(
            Uri uri,
            string userAgent = null,
            IEnumerable<(string Name, string Value)> headers = null)
        {
            Task<WebResponse> SendRequestAsync()
            {
                var request = WebRequest.CreateHttp(uri);
                // Headers are added before the request is sent. Duplicate names are passed straight to
                // the header collection.
                headers?.ForEach(header => request.Headers.Add(header.Name, header.Value));

                if (!string.IsNullOrEmpty(userAgent))
                {
                    request.UserAgent = userAgent;
                }

                return request.GetResponseAsync();
            }

            // Each call builds a new request object, so a retry does not reuse a request that was
            // already sent.
            var response = await GetWithProxyAsync(SendRequestAsync).ConfigureAwait(false);
            return (HttpWebResponse)response;
        }

        /// <summary>
        /// Runs func and maps errors. Proxy authentication leads to one retry, an exception
        /// carrying a response returns that response, and anything else is rethrown.
        /// </summary>
        private async Task<WebResponse> GetWithProxyAsync(Func<Task<WebResponse>> func)
        {
            try
            {
                return await func().ConfigureAwait(false);
            }
            catch (WebException exception)
            {
                if (IsProxyAuthenticationRequired(exception))
                {
                    // If we get the ProxyAuthenticationRequired status code in response to a request, the best guess
                    // is that we were previously (silently) using the default credentials to authenticate against a proxy.
                    var password = proxySettings.Password;

                    // Store these credentials globally on our proxy.
                    webProxyManager.SetDefaultCredentials(proxySettings.UserName, password);

                    // Try the request once more.
                    return await func().ConfigureAwait(false);
                }
                // Error statuses such as 404 come back as a response this way, so callers branch
                // on StatusCode instead of catching exceptions.
                if (exception.Response != null)
                {
                    // In some cases an exception is thrown while a response is available.
                    // Return the response instead of throwing this exception.
                    return exception.Response;
                }

                // Proceed to rethrow the original exception.
                throw;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the exception was caused by proxy authentication failure.
        /// </summary>
        /// <param name="ex">The top-level exception to check.</param>
        /// <returns>Whether the top level exception was caused by proxy authentication.</returns>
        /// <remarks>This method examines the top level exception to see whether it was caused by proxy authentication
        /// by checking the contents and/or the inner exceptions of the exception.</remarks>
        private static bool IsProxyAuthenticationRequired(Exception ex)
        {
            var currentEx = ex;
            var checkCount = 0;
            // The count caps the walk down the chain of inner exceptions at 1000 steps.
            while (currentEx != null && (checkCount++ < 1000))
            {
                if (currentEx is WebException webException)
                {
                    if (webException.Response is HttpWebResponse httpWebResponse)
                    {
                        if (httpWebResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            return true;
                        }
                    }
                }

                currentEx = currentEx.InnerException;
            }
            return false;
        }
    }
}
