/*
 * Builds job schedulers for a set of activities, an outer event handler and a job manager. The GUI
 * executor and log manager are injected once, and a single JobPoolFactory built from the log
 * manager is shared by every scheduler this factory creates. Each Create call starts a new
 * scheduler with its own two loops and timer.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool;

namespace Zenranix.Modeler.Core.Background.Engine
{
    [Service]
    class JobSchedulerFactory : IJobSchedulerFactory
    {
        readonly IGuiThreadExecutor executor;
        readonly ILogManager logManager;
        readonly IJobPoolFactory poolFactory;

        public JobSchedulerFactory(IGuiThreadExecutor executor, ILogManager logManager)
        {
            this.executor = executor;
            this.logManager = logManager;
            this.poolFactory = new JobPoolFactory(logManager);
        }

        public IJobScheduler Create(IEnumerable<IActivity> activities, IOuterEventHandler outerEventHandler, IJobManager jobManager)
        {
            return new JobScheduler(activities, this.poolFactory, this.executor, outerEventHandler, this.logManager, jobManager);
        }
    }
}
