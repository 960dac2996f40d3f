using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    [Service]
    public class MarsNetworkLogger : IMarsNetworkLogger
    {
        private readonly ILogger logger;
        private readonly IOptionProvider optionProvider;

        /// <summary>
        /// The command-line option turns logging on no matter what the setter was given; setting
        /// false cannot turn it off.
        /// </summary>
        public bool IsWritingToLogEnabled { get => isWritingToLogEnabled || optionProvider.Options.IsOptionSpecified<ObleVioMarsApiLogEnabled>();
                                        set => isWritingToLogEnabled = value;
        }

        private bool isWritingToLogEnabled;

        public MarsNetworkLogger(ILogManager logManager, IOptionProvider optionProvider)
        {
            logger = logManager.GetCurrentClassLogger();
            this.optionProvider = optionProvider;
        }

        public void Log(string message) => logger.Log(LogLevel.Info, message);
    }

    [Service]
    public class ObleVioMarsApiLogEnabled : IOptionDefinition
    {
        public string Name => "enable-mars-log";
        public string Description => "Enables logging contents of MARS API requests and responses";
        public bool TakesValue => false;

        //Not hiding output for api log would cut out too much of debug log that may be useful in discovering origins of issues that could happen in the future
        public bool IsHidden => true;
    }
}
