using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Common.Recommendations
{
    /// <summary>
    /// Option used to enable Analytics for the Performance Bot.
    ///
    /// Enable using the "--enable-performance-bot-analytics" commandline argument.
    /// </summary>
    [Zenranix.Modeler.Utility.Service]
    public class PerformanceBotAnalyticsOption : IOptionDefinition
    {
        public string Name => "enable-performance-bot-analytics";

        public string Description => "Enable the ObleVio Performance Bot Analytics feature.";

        public bool TakesValue => false;
        /// <summary>
        /// Hidden, so it is not listed among the command-line options, though it can still be
        /// passed.
        /// </summary>
        public bool IsHidden => true;
    }
}
