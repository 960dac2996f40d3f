/*
 * Wraps a RestSharp client to log requests and to retry once with proxy credentials. Execute and
 * ExecuteAsync send the request and log it. When the server answers 407 Proxy Authentication
 * Required, they read the proxy user name and encrypted password from the modeler settings and
 * install them as default proxy credentials. They then send the same request again and return that
 * second response without logging it. Configure must run before use so responses get the chosen
 * JSON serializer; the factory does this. Logged URLs pass through the URL censor first.
 */
namespace Zenranix.Modeler.Rest
{
    using System.Net;
    using System.Security;
    using System.Threading.Tasks;
    using Zenranix.Common;
    using Zenranix.Modeler.Main;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Logging;
    using RestSharp;

    internal class RestClient : IRestClient
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IWebProxyManager webProxyManager;
        private readonly IRestSharpClient client;
        private readonly IUrlCensor urlCensor;

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        internal RestClient(
            [NotNull] IModelerSettingsManager modelerSettingsManager,
            [NotNull] IWebProxyManager webProxyManager,
            [NotNull] IRestSharpClient client,
            [NotNull] IUrlCensor urlCensor,
            string userAgent
        )
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.webProxyManager = webProxyManager;
            this.client = client;
            this.urlCensor = urlCensor;
            // The user agent is set once here and applies to every request this client sends.
            this.client.UserAgent = userAgent;
        }

        public void Configure(JsonSerializer jsonSerializer)
        {
            // Clears existing handlers first, so only the given serializer handles the three JSON
            // content types. Calling Configure again replaces the handlers rather than adding to
            // them.
            client.ClearHandlers();

            client.AddHandler("application/json", jsonSerializer);
            client.AddHandler("application/jwk-set+json", jsonSerializer);
            client.AddHandler("text/json", jsonSerializer);
        }

        public IRestResponse<TResponse> Execute<TResponse>(IRestRequest request) where TResponse : new()
        {
            var response = client.Execute<TResponse>(request);
            LogRequest(request, response);

            if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                // Only a 407 triggers the retry; any other status, failures included, is returned
                // as received after logging.
                return ReTryWithProxySettings<TResponse>(request);
            }

            return response;
        }

        public async Task<IRestResponse<TResponse>> ExecuteAsync<TResponse>(IRestRequest request) where TResponse : new()
        {
            var response = await client.ExecuteAsync<TResponse>(request).ConfigureAwait(false);
            LogRequest(request, response);

            if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                return await ReTryWithProxySettingsAsync<TResponse>(request).ConfigureAwait(false);
            }

            return response;
        }

        private IRestResponse<TResponse> ReTryWithProxySettings<TResponse>(IRestRequest request) where TResponse : new()
        {
            // Credentials are set before the second send, and that response is not checked for
            // another 407, so there is at most one retry per call.
            PrepareProxyRequest(request);
            return client.Execute<TResponse>(request);
        }

        private Task<IRestResponse<TResponse>> ReTryWithProxySettingsAsync<TResponse>(IRestRequest request) where TResponse : new()
        {
            PrepareProxyRequest(request);
            return client.ExecuteAsync<TResponse>(request);
        }

        private void PrepareProxyRequest(IRestRequest request)
        {
            LogProxyRetry(request);

            var modelerSettings = modelerSettingsManager.Settings;
            // The settings hold the password encrypted; it is decrypted into a SecureString just
            // before it goes to the proxy manager.
            SecureString encryptedPassword = CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedProxyPassword);

            webProxyManager.SetDefaultCredentials(modelerSettings.ProxyUserName, encryptedPassword);
        }

        private void LogProxyRetry(IRestRequest request)
        {
            string logLine = ToLoggableUrl(request);
            logger.Info($"Retrying request {logLine} with proxy credentials");
        }

        private void LogRequest(IRestRequest request, IRestResponse response)
        {
            // With trace logging on, every request is logged at trace level; otherwise only
            // unsuccessful responses are logged, as warnings.
            if (logger.IsTraceEnabled)
            {
                logger.Trace(ToLogLine(request, response));
            }
            else if (!response.IsSuccessful)
            {
                logger.Warn(ToLogLine(request, response));
            }
        }

        private string ToLogLine(IRestRequest request, IRestResponse response)
        {
            string url = ToLoggableUrl(request);
            var statusCode = response == null ? "<response is null>" : response.StatusCode.ToString();

            return $"Request {url} returned status code {statusCode}.";
        }

        private string ToLoggableUrl(IRestRequest request)
        {
            if (request == null)
            {
                return "<request is null>";
            }

            // Builds the full URL the client would send for this request, then passes it through
            // CensorParameters before it reaches any log line.
            string url = client.BuildUrl(request).ToString();
            return this.urlCensor.CensorParameters(url);
        }
    }
}
