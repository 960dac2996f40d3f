/*
 * Exposes the remote analytics settings, the service URL, the product version and the size limits;
 * GetAnalyticsSettingsAsync loads the settings and returns the same provider.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA.ProService
{
    public interface IAnalyticsDPASettingsProvider
    {
        string EndPoint { get; }

        string Database { get; }

        string Table { get; }

        bool SendEvents { get; }

        string ServiceUrl { get; }

        string StudioProVersion { get; }

        int EventMaxSizeInBytes { get; }

        int RequestMaxSizeInBytes { get; }

        Task<IAnalyticsDPASettingsProvider> GetAnalyticsSettingsAsync();
    }
}
