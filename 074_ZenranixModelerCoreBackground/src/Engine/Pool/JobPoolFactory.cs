/*
 * Builds job pools that share one lane factory created with the log manager. Before each pool is
 * constructed, the lane factory receives that pool's context and job manager. This order matters
 * because the pool creates its lanes inside its constructor. The shared lane factory keeps the
 * values from the latest Create call.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Engine.Pool.Lanes;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.Background.Engine.Pool
{
    internal class JobPoolFactory : IJobPoolFactory
    {
        private readonly ILogManager logManager;
        private readonly JobPoolLaneFactory poolLaneFactory;

        public JobPoolFactory(ILogManager logManager)
        {
            this.logManager = logManager;
            poolLaneFactory = new JobPoolLaneFactory(logManager);
        }

        public IJobPool Create(IEnumerable<IActivity> activities, IJobContext context, IJobManager jobManager)
        {
            poolLaneFactory.SetContext(context, jobManager);
            return new JobPool(activities, context, poolLaneFactory, logManager);
        }
    }
}
