/*
 * Fetches the analytics settings (endpoint, database, table and send flag) from the configured
 * service URL, with the product version as a query parameter, and exposes them as properties.
 * GetAnalyticsSettingsAsync caches the result after the first successful response. Until then each
 * call sends a new GET, and a failed response leaves the defaults in place, under which SendEvents
 * is false. The two size limits are constants and never come from the response.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Versioning;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.Analytics.DPA.ProService
{
    [Service]
    public class AnalyticsDPASettingsProvider : IAnalyticsDPASettingsProvider
    {
        private const string OKTA_PRO_SERVICE = "ProService";
        private const string SETTINGS_REQUEST_URI = "/v1/analytics/settings";
        private const string SP_VERSION = "studioProVersion";

        private readonly IModelerVersionProvider versionProvider;
        private readonly HttpClient httpClient;
        private bool isSettingsInitialized;

        public string EndPoint => settings.EndPoint;

        public string Database => settings.Database;

        public string Table => settings.Table;

        public bool SendEvents => settings.SendEvents;

        public string ServiceUrl { get; }

        public string StudioProVersion => versionProvider.GetRealVersionWithBuildNumber();

        public int EventMaxSizeInBytes => settings.EventMaxSizeInBytes;
        
        public int RequestMaxSizeInBytes => settings.RequestMaxSizeInBytes;

        private Settings settings = new Settings();

        public AnalyticsDPASettingsProvider(IConfigurationProvider configurationProvider,
            IModelerVersionProvider versionProvider, IHttpClientFactory httpClientFactory)
        {
            this.versionProvider = versionProvider;
            // A blank configuration value throws, so the provider cannot be constructed without a
            // service URL.
            ServiceUrl = configurationProvider.GetSetting(OKTA_PRO_SERVICE);
            httpClient = httpClientFactory.Create();
            if (string.IsNullOrWhiteSpace(ServiceUrl))
            {
                throw new System.Exception("ProService setting is empty");
            }
        }

        public async Task<IAnalyticsDPASettingsProvider> GetAnalyticsSettingsAsync()
        {
            if (isSettingsInitialized)
            {
                return this;
            }

            using var response = await httpClient.GetAsync(BuildUri()).ConfigureAwait(false);

            // The flag stays unset, so the next call tries the request again.
            if (!response.IsSuccessStatusCode)
            {
                return this;
            }

            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            // The deserialized object replaces the defaults entirely; fields missing from the JSON
            // become null or false.
            settings = JsonConvert.DeserializeObject<Settings>(json);

            isSettingsInitialized = true;

            return this;
        }

        private string BuildUri()
        {
            // Port -1 makes the built string leave out the port, so any port given in the
            // configured URL is dropped.
            var builder = new UriBuilder($"{ServiceUrl}{SETTINGS_REQUEST_URI}") { Port = -1 };

            // Keeps any query already in the URL and adds or overwrites the version parameter.
            var parameters = HttpUtility.ParseQueryString(builder.Query);
            parameters[SP_VERSION] = StudioProVersion;
            builder.Query = parameters.ToString();
            return builder.ToString();
        }

        private class Settings
        {
            /// <summary>
            /// 1048576 bytes is 1 MiB per event, and 9437184 bytes is 9 MiB per request.
            /// </summary>
            private const int EVENT_MAX_SIZE_IN_BYTES = 1048576;
            private const int REQUEST_MAX_SIZE_IN_BYTES = 9437184;

            public bool SendEvents { get; set; }

            public string EndPoint { get; set; }

            public string Database { get; set; }

            public string Table { get; set; }

            public int EventMaxSizeInBytes => EVENT_MAX_SIZE_IN_BYTES;

            public int RequestMaxSizeInBytes => REQUEST_MAX_SIZE_IN_BYTES;
        }
    }
}
