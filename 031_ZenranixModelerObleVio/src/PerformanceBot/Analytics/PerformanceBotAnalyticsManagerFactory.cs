/*
 * Builds the performance-bot analytics manager once and returns that same instance on every later
 * Create call. On the first call, the presence of PerformanceBotAnalyticsOption selects the
 * high-volume manager over IHighVolumeAnalyticsManager; otherwise the standard manager over
 * IAnalyticsEventManager is used. Both receive the shared code-descriptions holder and timestamp
 * provider, and the channel dependency that is not chosen stays unused.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics.HighVolume;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    [Service]
    public class PerformanceBotAnalyticsManagerFactory : IPerformanceBotAnalyticsManagerFactory
    {
        readonly IAnalyticsEventManager analytics;
        readonly ICodeDescriptionsHolder codeDescriptionsHolder;
        readonly ITimestampProvider timestampProvider;
        readonly IHighVolumeAnalyticsManager highVolumeAnalyticsManager;
        readonly IOptionProvider optionProvider;

        /// <summary>
        /// Null until the first Create call, then holds the cached manager for the life of this
        /// factory.
        /// </summary>
        IPerformanceBotAnalyticsManager performanceBotAnalyticsManager;

        public PerformanceBotAnalyticsManagerFactory(IAnalyticsEventManager _analytics, ICodeDescriptionsHolder _codeDescriptionsHolder, ITimestampProvider _timestampProvider, IHighVolumeAnalyticsManager _highVolumeAnalyticsManager, IOptionProvider _optionProvider)
        {
            analytics = _analytics;
            codeDescriptionsHolder = _codeDescriptionsHolder;
            timestampProvider = _timestampProvider;
            highVolumeAnalyticsManager = _highVolumeAnalyticsManager;
            optionProvider = _optionProvider;
        }

        public IPerformanceBotAnalyticsManager Create()
        {
            // The option is checked only on the first call, so a later change in options does not
            // switch the cached implementation.
            if(performanceBotAnalyticsManager == null)
            {
                if (optionProvider.Options.IsOptionSpecified<PerformanceBotAnalyticsOption>())
                {
                    performanceBotAnalyticsManager = new PerformanceBotAnalyticsManagerHighVolume(codeDescriptionsHolder, timestampProvider, highVolumeAnalyticsManager);
                } else
                {
                    performanceBotAnalyticsManager = new PerformanceBotAnalyticsManager(analytics, codeDescriptionsHolder, timestampProvider);
                }
            }
            return performanceBotAnalyticsManager;
        }
    }
}
