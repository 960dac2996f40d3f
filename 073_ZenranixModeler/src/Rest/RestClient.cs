/*
 * Wraps a RestSharp-based client and checks each request's URL with the web proxy manager before
 * sending it. When that URL needs proxy authentication, the stored proxy password is decrypted and
 * set, with the user name, as the proxy manager's default credentials, and only then is the
 * request sent. The generic sync, plain sync and async entry points all share this path. On the
 * proxy path, a response with status 0 and an error message is relabelled as 407. Every response
 * is logged: at trace level when tracing is on, otherwise as a warning only when it failed, and
 * URLs go through the censor first.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Utility.Versioning;
using RestSharp;

namespace Zenranix.Modeler.Rest
{
    public class RestClient : IRestClient
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IModelerSettingsManager modelerSettingsManager;

        private readonly IWebProxyManager webProxyManager;

        /// <summary>
        /// The URLs are built and the requests are sent through this client, so the proxy check and
        /// the log lines see the same URL.
        /// </summary>
        private readonly IRestSharpClient client;

        private readonly IUrlCensor urlCensor;

        private readonly IDataProtector dataProtector;

        public RestClient(IModelerSettingsManager modelerSettingsManager, IWebProxyManager webProxyManager, IRestSharpClient client, IUrlCensor urlCensor, IDataProtector dataProtector)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.webProxyManager = webProxyManager;
            this.client = client;
            this.urlCensor = urlCensor;
            this.dataProtector = dataProtector;
        }

        public RestResponse<TResponse> Execute<TResponse>(RestRequest request)
        {
            // The fully built URL, not the base address alone, decides which branch is taken.
            var baseUrl = client.BuildUrl(request);
            RestResponse<TResponse> response;
            if (webProxyManager.IsProxyAuthenticationRequired(baseUrl))
            {
                response = ExecuteWithProxySettings<TResponse>(request);
            }
            else
            {
                response = client.Execute<TResponse>(request);
            }

            LogRequest(request, response);

            return response;
        }

        public RestResponse Execute(RestRequest request)
        {
            var baseUrl = client.BuildUrl(request);
            var response = webProxyManager.IsProxyAuthenticationRequired(baseUrl) ? ExecuteWithProxySettings(request) : client.Execute(request);

            LogRequest(request, response);

            return response;
        }

        public async Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request)
        {
            var baseUrl = client.BuildUrl(request);
            // The ternary picks which task to start, and that task is awaited once, so logging
            // always follows completion.
            var response = await (webProxyManager.IsProxyAuthenticationRequired(baseUrl) ? ExecuteWithProxySettingsAsync<TResponse>(request) : client.ExecuteAsync<TResponse>(request)).ConfigureAwait(false);

            LogRequest(request, response);

            return response;
        }

        private RestResponse<TResponse> ExecuteWithProxySettings<TResponse>(RestRequest request)
        {
            // Credentials have to be in place before the send, because the request goes out with
            // whatever default credentials the proxy manager holds at that moment.
            this.PrepareProxyRequest(request);
            var response = this.client.Execute<TResponse>(request);
            SetProxyAuthenticationRequiredCodeIfNecessary(response);

            return response;
        }

        private RestResponse ExecuteWithProxySettings(RestRequest request)
        {
            this.PrepareProxyRequest(request);
            var response = this.client.Execute(request);
            SetProxyAuthenticationRequiredCodeIfNecessary(response);

            return response;
        }

        private async Task<RestResponse<TResponse>> ExecuteWithProxySettingsAsync<TResponse>(RestRequest request)
        {
            this.PrepareProxyRequest(request);
            var response = await this.client.ExecuteAsync<TResponse>(request).ConfigureAwait(false);
            SetProxyAuthenticationRequiredCodeIfNecessary(response);

            return response;
        }

        private void PrepareProxyRequest(RestRequest request)
        {
            LogProxyRequest(request);

            // Settings are read and decrypted on every proxy request, so a changed proxy password
            // applies to the next call without rebuilding this client.
            ModelerSettings modelerSettings = this.modelerSettingsManager.Settings;

            SecureString encryptedProxyPassword = this.dataProtector.DecryptToSecureString(modelerSettings.EncryptedProxyPassword);

            webProxyManager.SetDefaultCredentials(modelerSettings.ProxyUserName, encryptedProxyPassword);
        }

        private void LogProxyRequest(RestRequest request)
        {
            var requestUrl = ToLoggableUrl(request);
            LoggerUtil.Info(logger, $"Adding proxy credentials to request '{requestUrl}'.");
        }

        private void LogRequest(RestRequest request, RestResponse response)
        {
            // With tracing on, every request is logged at trace level, failures included. Failures
            // are warned about only when tracing is off.
            if (logger.IsTraceEnabled)
            {
                LoggerUtil.Trace(logger, ToLogLine(request, response));
            }
            else if (!response.IsSuccessful)
            {
                LoggerUtil.Warn(logger, ToLogLine(request, response));
            }
        }

        private string ToLogLine(RestRequest request, RestResponse response)
        {
            var requestUrl = ToLoggableUrl(request);
            // A null response is written as a placeholder instead of throwing while the log line
            // is built.
            var statusCode = response == null ? "<response is null>" : response.StatusCode.ToString();

            return $"Request {requestUrl} returned status code {statusCode}.";
        }

        /// <summary>
        /// Returns a placeholder for a null request. Otherwise it rebuilds the full URL and passes
        /// it through the censor, so query parameters are masked before they reach the log.
        /// </summary>
        private string ToLoggableUrl(RestRequest request)
        {
            if (request == null)
            {
                return "<request is null>";
            }

            string url = client.BuildUrl(request).ToString();

            return urlCensor.CensorParameters(url);
        }

        /// <summary>
        /// Status 0 with an error message means no HTTP status arrived. Only responses on the proxy
        /// path get here, where the status becomes 407 (for example, 0 with a socket error gives
        /// ProxyAuthenticationRequired). Requests off the proxy path keep status 0.
        /// </summary>
        private static void SetProxyAuthenticationRequiredCodeIfNecessary(RestResponseBase response)
        {
            if (response.StatusCode == 0 && !string.IsNullOrEmpty(response.ErrorMessage))
            {
                response.StatusCode = System.Net.HttpStatusCode.ProxyAuthenticationRequired;
            }
        }
    }
}
