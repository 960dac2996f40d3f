/*
 * Holds the outcome of a runtime start or reload, which StartupManager reads to create or sync the
 * database, fail, or report metrics.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class StartResult
    {
        public StartResultType Type { get; set; }

        public string DatabaseName { get; set; }
        
        public SynchronizationReason SynchronizationReason { get; set; }

        public int NumberOfCommands { get; set; }

        public string[] Users { get; set; }

        public Option<RuntimeStartupMetrics> RuntimeStartupMetrics { get; set; }
    }
}
