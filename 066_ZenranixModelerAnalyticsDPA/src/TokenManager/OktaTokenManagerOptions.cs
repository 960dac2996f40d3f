/*
 * Holds the settings for the service token manager: a fixed retry count and fixed waits, plus the
 * authorization URL and product version taken from the analytics settings provider.
 * EnsureSettingsLoadedAsync must run before those two values are read. It copies them once and
 * never refreshes them. Both come from the provider's configuration and version source, not from
 * the fetched settings, so they are set even when the fetch failed.
 */
using Zenranix.Modeler.Analytics.DPA.ProService;
using Zenranix.Modeler.Utility;
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    public interface IOktaTokenManagerOptions
    {
        string AuthorizationServerUri { get; }

        int MaxRetryCount { get; }

        TimeSpan BaseRetryWaitPeriod { get; }

        TimeSpan ExpiryBuffer { get; }

        string StudioProVersion { get; }

        Task EnsureSettingsLoadedAsync();
    }

    [Service]
    public class OktaTokenManagerOptions : IOktaTokenManagerOptions
    {
        private readonly IAnalyticsDPASettingsProvider settingsProvider;

        private bool isSettingsInitialized;

        public string AuthorizationServerUri { get; internal set; }

        public int MaxRetryCount => 5;

        public string StudioProVersion { get; private set; }

        /// <summary>
        /// The token manager waits this fixed period between failed attempts; it does not grow with
        /// each attempt.
        /// </summary>
        public TimeSpan BaseRetryWaitPeriod { get; internal set; } = TimeSpan.FromSeconds(2);

        public TimeSpan ExpiryBuffer { get; } = TimeSpan.FromSeconds(30);

        public OktaTokenManagerOptions(IAnalyticsDPASettingsProvider settingsProvider)
        {
            this.settingsProvider = settingsProvider;
        }

        public async Task EnsureSettingsLoadedAsync()
        {
            if (isSettingsInitialized)
            {
                return;
            }

            var settings = await settingsProvider.GetAnalyticsSettingsAsync().ConfigureAwait(false);

            AuthorizationServerUri = settings.ServiceUrl;
            StudioProVersion = settings.StudioProVersion;
            isSettingsInitialized = true;
        }
    }
}
