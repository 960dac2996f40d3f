/*
 * Keeps the GC activity monitor running only while debug logging is enabled for this class's
 * logger. The constructor subscribes to log level changes, which start or stop the monitor as the
 * debug level is switched on or off. The state at startup is only acted on when Init is called.
 * The IsRunning checks make repeated starts or stops harmless, so the monitor is never started
 * twice.
 */
using System;
using Zenranix.Modeler.Base.Presenter;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Photino.Profiling;

namespace Zenranix.Modeler.Core.View.Profiling
{
    [Service]
    internal class ProfilingManager : IProfilingManager
    {
        private readonly ILogger logger;
        private readonly IGCActivityMonitor gcActivityMonitor;
        
        public ProfilingManager(ILogManager logManager, IGCActivityMonitor gcActivityMonitor)
        {
            logger = logManager.GetCurrentClassLogger();
            this.gcActivityMonitor = gcActivityMonitor;
            // The subscription lasts as long as the log manager holds this handler. No code here
            // removes it.
            logManager.LogLevelChanged += OnLogLevelChanged;
        }

        /// <summary>
        /// The constructor does not check the current level, so Init is needed to start the monitor
        /// when debug logging is already on.
        /// </summary>
        public void Init()
        {
            if (logger.IsDebugEnabled)
            {
                StartGCMonitorIfNeeded();
            }
        }
        
        /// <summary>
        /// Re-evaluates the debug level on every level change, so a change between two non-debug
        /// levels still calls Stop, which does nothing when the monitor is not running.
        /// </summary>
        private void OnLogLevelChanged(object sender, EventArgs e)
        {
            if (logger.IsDebugEnabled)
            {
                StartGCMonitorIfNeeded();
            }
            else
            {
                StopGCMonitorIfNeeded();
            }
        }

        private void StartGCMonitorIfNeeded()
        {
            if (!gcActivityMonitor.IsRunning)
            {
                this.logger.Info("Starting GC activity monitor");
                gcActivityMonitor.Start();
            }
        }

        private void StopGCMonitorIfNeeded()
        {
            if (gcActivityMonitor.IsRunning)
            {
                this.logger.Info("Stopping GC activity monitor");
                gcActivityMonitor.Stop();
            }
        }
    }
}
