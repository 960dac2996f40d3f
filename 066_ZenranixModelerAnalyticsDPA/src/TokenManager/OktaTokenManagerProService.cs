/*
 * Gets a service-issued access token with a GET to the token path under the service URL and caches
 * it until its stated lifetime runs out. GetTokenAsync lets one caller in at a time through a
 * semaphore, so only one fetch runs and callers waiting behind it get the token it stored.
 * GetTokenFromOkta loads its options lazily on first use, retries failures other than 400 after a
 * fixed wait, and throws once its attempt counter, kept across calls, passes the retry limit.
 */
using Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions;
using Zenranix.Modeler.Utility.Network;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    internal class OktaTokenManagerProService : ITokenManager
    {
        private const string TOKEN_URI = "/v1/analytics/token";
        private const string SP_VERSION = "studioProVersion";

        private TimeSpan waitDuration;
        private int totalAttempts;

        private int maxRetryCount;
        private string serviceUrl = null!;
        private string studioProVersion = null!;
        private string currentToken = string.Empty;

        /// <summary>
        /// Starts at construction time, so the first GetTokenAsync always fetches.
        /// </summary>
        private DateTime expirationTime = DateTime.UtcNow;
        private OktaTokenResponse tokenDescription = null!;
        private readonly IOktaTokenManagerOptions options;
        private HttpClient httpClient = null!;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly SemaphoreSlim tokenSemaphore = new SemaphoreSlim(1, 1);

        public OktaTokenManagerProService(IOktaTokenManagerOptions options, IHttpClientFactory httpClientFactory)
        {
            this.options = options;
            this.httpClientFactory = httpClientFactory;
        }

        private async Task EnsureOktaTokenManagerOptionsAsync()
        {
            // A non-null client marks the options as loaded; it is assigned near the end, so a
            // failure before that point is retried on the next call.
            if (httpClient != null)
            {
                return;
            }

            await options.EnsureSettingsLoadedAsync().ConfigureAwait(false);
            waitDuration = options.BaseRetryWaitPeriod;
            maxRetryCount = options.MaxRetryCount;
            serviceUrl = options.AuthorizationServerUri;
            studioProVersion = options.StudioProVersion;
            httpClient = httpClientFactory.Create();
            // serviceUrl must be an absolute URI or the Uri constructor throws.
            httpClient.BaseAddress = new Uri(serviceUrl);
        }

        /// <summary>
        /// Inside this class, this nested type hides the namespace-level OktaTokenResponse, and the
        /// JSON is read into it through snake_case names.
        /// </summary>
        private class OktaTokenResponse
        {
            [JsonProperty("token_type")]
            public string TokenType { get; set; }
            [JsonProperty("expires_in")]
            public long ExpiresIn { get; set; }
            [JsonProperty("access_token")]
            public string AccessToken { get; set; }
            public string Scope { get; set; }

        }

        public async Task<string> GetTokenAsync()
        {
            try
            {
                await tokenSemaphore.WaitAsync().ConfigureAwait(false);
                // The token is reused right up to its expiry; no buffer is taken off.
                if (DateTime.UtcNow >= expirationTime)
                {
                    var newToken = await GetTokenFromOkta().ConfigureAwait(false);
                    currentToken = newToken;
                }
                return currentToken;
            }
            finally
            {
                tokenSemaphore.Release();
            }
        }

        private async Task<string> GetTokenFromOkta()
        {
            while (true)
            {
                await EnsureOktaTokenManagerOptionsAsync().ConfigureAwait(false);

                // The counter persists across calls and resets on success or when retries
                // run out, so a later call can try again.
                if (totalAttempts > maxRetryCount)
                {
                    totalAttempts = 0;
                    throw new MaxRetryCountReachedException($"Unable to get the token after {maxRetryCount} tries.");
                }

                var requestUri = BuildUri();
                using (var tokenResponse = await httpClient.GetAsync(requestUri).ConfigureAwait(false))
                {
                    // With a limit of 5 and a counter at 0, six failed requests bring the counter
                    // to 6 and the next pass throws. After a success the counter is 1, so the next
                    // round allows five requests. An exception thrown by GetAsync propagates at
                    // once, before this increment.
                    totalAttempts++;
                    if (tokenResponse.IsSuccessStatusCode)
                    {
                        return await DeserializeTokenFromOkta(tokenResponse).ConfigureAwait(false);
                    }

                    // A 400 response is not retried.
                    if (tokenResponse.StatusCode == HttpStatusCode.BadRequest)
                    {
                        throw new InvalidRequestException("Okta token request is invalid. Getting bad request from the service.");
                    }
                }

                await Task.Delay(waitDuration).ConfigureAwait(false);
            }
        }

        private async Task<string> DeserializeTokenFromOkta(HttpResponseMessage tokenResponse)
        {
            // The timestamp is taken before the body is read, so the expiry errs slightly early;
            // an expires_in of 3600 gives an expiry one hour after this moment.
            var requestTimestamp = DateTime.UtcNow;
            tokenDescription = JsonConvert.DeserializeObject<OktaTokenResponse>(await tokenResponse.Content.ReadAsStringAsync());
            expirationTime = requestTimestamp.AddSeconds(tokenDescription.ExpiresIn);
            // Reset to 1 rather than 0, which leaves the next round one attempt fewer.
            totalAttempts = 1;
            return tokenDescription.AccessToken;
        }

        private string BuildUri()
        {
            // Port -1 leaves the port out of the built URL, the same as in the settings provider.
            var builder = new UriBuilder(serviceUrl + TOKEN_URI) { Port = -1 };

            var parameters = HttpUtility.ParseQueryString(builder.Query);
            parameters[SP_VERSION] = studioProVersion;
            builder.Query = parameters.ToString();
            return builder.ToString();
        }
    }
}
