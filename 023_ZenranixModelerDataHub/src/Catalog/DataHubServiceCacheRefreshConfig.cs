/*
 * Works out the interval between cache refreshes from a hidden command-line option. It falls back
 * to 3600 seconds (one hour) when the option is absent or is not an integer.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.DataHub.Catalog
{
    public class DataHubServiceCacheRefreshConfig
    {
        private const int DEFAULT_INTERVAL_SECONDS = 3600;
        private const int MINIMUM_INTERVAL_SECONDS = 30;

        private readonly int refreshIntervalSeconds;

        public DataHubServiceCacheRefreshConfig(IOptionProvider optionProvider)
        {
            this.refreshIntervalSeconds =
                OptionUtil.ValueOrElse(GetRefreshIntervalFromFeatureFlag(optionProvider), () => DEFAULT_INTERVAL_SECONDS);
        }

        public TimeSpan TimeSpanBetweenExecutions => TimeSpan.FromSeconds(this.refreshIntervalSeconds);

        private static Option<int> GetRefreshIntervalFromFeatureFlag(IOptionProvider optionProvider)
        {
            if (!optionProvider.Options.IsOptionSpecified<DataHubServiceCacheRefreshInterval>())
            {
                return Option.None;
            }

            // A non-numeric value such as "abc" is ignored and gives the default, while "45" gives
            // a 45-second interval.
            if (!int.TryParse(optionProvider.Options.GetOptionValue<DataHubServiceCacheRefreshInterval>(),
                out var parsedSeconds))
            {
                return Option.None;
            }

            // Values below 30 seconds, such as "10", make the constructor throw instead of being
            // clamped.
            if (parsedSeconds < MINIMUM_INTERVAL_SECONDS)
            {
                throw new NotSupportedException(
                    $"Refresh interval cannot be smaller than {MINIMUM_INTERVAL_SECONDS} seconds.");
            }

            return parsedSeconds;
        }
    }
}
