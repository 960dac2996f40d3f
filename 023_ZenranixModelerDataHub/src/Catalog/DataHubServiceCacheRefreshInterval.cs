/*
 * Declares the hidden, value-taking command-line option that DataHubServiceCacheRefreshConfig
 * looks up by type to override the cache refresh interval.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.DataHub.Catalog
{
    [Service]
    public class DataHubServiceCacheRefreshInterval : IOptionDefinition
    {
        public string Name => "data-hub-cache-refresh-interval";

        public string Description =>
            "Configure the Data Hub Cache Refresh Interval for testing purposes. Also exposes status and service hash in the UI.";

        public bool TakesValue => true;

        public bool IsHidden => true;
    }
}
