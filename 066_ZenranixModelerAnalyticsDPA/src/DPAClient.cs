/*
 * Posts batched analytics JSON to the endpoint named in the remote settings. SendAnalytics loads
 * the settings, returns an empty string when sending is off, and wraps the payload in an
 * AnalyticsEventData envelope. It then calls PostRequest, which counts in-flight requests and runs
 * PostData under a retry-then-fallback policy. PostData gets a bearer token and posts the body; on
 * the first 401 it switches to the fallback token source and posts once more. Once
 * fallbackToBasicAuth is set, nothing in this class clears it.
 */
using Zenranix.Modeler.Analytics.DPA.ProService;
using Zenranix.Modeler.Analytics.DPA.TokenManager;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DPAClient : IDPAClient
    {
        private const string TABLE_NAME = "analytics_events";

        private readonly IAnalyticsDPASettingsProvider settingsProvider;
        private readonly ITokenManagerFactory tokenManagerFactory;
        private readonly IDPARetrySettings retrySettings;
        private readonly HttpClient httpClient;
        private readonly IAsyncPolicy<string> postRequestPolicy;

        private bool sendEvents;
        /// <summary>
        /// Filled by EnsureSettingsLoadedAsync before each use; null! only silences nullable
        /// warnings.
        /// </summary>
        private string endPoint = null!;
        private string database = null!;
        private string tableName = null!;
        private string accessToken = null!;
        private bool fallbackToBasicAuth;
        /// <summary>
        /// Changed with Interlocked in PostRequest and read by the listener to throttle new events.
        /// </summary>
        private int activeRequestCount;

        public int ActiveRequestCount => activeRequestCount;

        public DPAClient(IAnalyticsDPASettingsProvider settingsProvider, ITokenManagerFactory tokenManagerFactory,
            IDPARetrySettings retrySettings, IHttpClientFactory httpClientFactory)
        {
            this.settingsProvider = settingsProvider;
            this.tokenManagerFactory = tokenManagerFactory;
            this.retrySettings = retrySettings;
            this.httpClient = httpClientFactory.Create();
            this.postRequestPolicy = BuildPostRequestPolicy();
        }

        /// <summary>
        /// The continuation gets either the real response or a made-up 401 response, so a caller
        /// such as ReadResponseContent handles both the same way.
        /// </summary>
        private async Task<T> PostData<T>(string json, Func<HttpResponseMessage, Task<T>> continuation)
        {
            await EnsureSettingsLoadedAsync().ConfigureAwait(false);

            accessToken = await tokenManagerFactory.GetTokenAsync(fallbackToBasicAuth).ConfigureAwait(false);
            // An empty token sends no request; the made-up 401 makes ReadResponseContent return an
            // empty string.
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                return await continuation(new HttpResponseMessage(HttpStatusCode.Unauthorized)).ConfigureAwait(false);
            }

            using var request = new HttpRequestMessage(HttpMethod.Post, endPoint);
            request.Headers.Accept.Clear();
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            request.Headers.Add("Authorization", $"Bearer {accessToken}");
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            using var response = await httpClient.SendAsync(request).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return await continuation(response).ConfigureAwait(false);
            }

            // The recursion happens at most once, because the flag is set first; a second 401
            // falls through to EnsureSuccessStatusCode.
            if (response.StatusCode == HttpStatusCode.Unauthorized && !fallbackToBasicAuth)
            {
                fallbackToBasicAuth = true;

                return await PostData(json, continuation).ConfigureAwait(false);
            }

            // Throws HttpRequestException for the non-success status, which the retry policy in
            // BuildPostRequestPolicy handles.
            response.EnsureSuccessStatusCode();
            return await continuation(new HttpResponseMessage(HttpStatusCode.Unauthorized)).ConfigureAwait(false);
        }

        private async Task<string> PostRequest(string json)
        {
            // The count goes up before the first await, so requests still waiting on settings or a
            // token are counted too.
            Interlocked.Increment(ref activeRequestCount);
            try
            {
                await EnsureSettingsLoadedAsync().ConfigureAwait(false);

                // The policy context's operation key is a SHA-256 hash built from the endpoint and
                // the body.
                var context = new Polly.Context(
                    HashUtil.CreateSHA256Hash($"{endPoint};${json};"));
                return await postRequestPolicy
                .ExecuteAsync(async _ =>
                {
                    return await PostData(json, ReadResponseContent);
                }, context);
            }
            finally
            {
                Interlocked.Decrement(ref activeRequestCount);
            }
        }

        public async Task<string> SendAnalytics(string json)
        {
            await EnsureSettingsLoadedAsync().ConfigureAwait(false);
            // Until settings load successfully, the provider's defaults leave sendEvents false, so
            // nothing is posted.
            if (!sendEvents)
            {
                return string.Empty;
            }

            var eventData = new AnalyticsEventData
            {
                Data = new JRaw(json),
                DatabaseName = database,
                TableName = tableName,
                LastRequestInBatch = true
            };

            return await PostRequest(eventData.ToJson());
        }

        /// <summary>
        /// Runs on every post; the provider caches its settings after the first successful fetch,
        /// so later calls return right away.
        /// </summary>
        private async Task EnsureSettingsLoadedAsync()
        {
            var settings = await settingsProvider.GetAnalyticsSettingsAsync().ConfigureAwait(false);

            endPoint = settings.EndPoint;
            sendEvents = settings.SendEvents;
            database = settings.Database;
            // A blank or missing table name falls back to "analytics_events".
            tableName = string.IsNullOrWhiteSpace(settings.Table)
                ? TABLE_NAME
                : settings.Table;
        }

        /// <summary>
        /// The inner retry handles HttpRequestException up to MaxRetryCount times, waiting
        /// CalcSleepDuration between attempts (1, 2, 4, 8, 16 minutes with the current settings).
        /// That makes six attempts in all. After the last failure, the outer fallback returns null
        /// instead of throwing.
        /// </summary>
        private IAsyncPolicy<string> BuildPostRequestPolicy()
        {
            var retryPolicy = Policy<string>
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(
                    retrySettings.MaxRetryCount,
                    retrySettings.CalcSleepDuration);

            var fallbackPolicy = Policy<string>
                .Handle<HttpRequestException>()
                .FallbackAsync((string)null, (DelegateResult<string> _, Context _) => Task.CompletedTask);

            return fallbackPolicy.WrapAsync(retryPolicy);
        }

        /// <summary>
        /// Returns the body for a success response, and an empty string for a null or non-success
        /// response.
        /// </summary>
        internal static async Task<string> ReadResponseContent(HttpResponseMessage response)
        {
            if (response is { IsSuccessStatusCode: true })
            {
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }

            return string.Empty;
        }
    }
}
