/*
 * Builds lanes that share one job factory and one job context. SetContext must be called before
 * Create, which otherwise throws, and it also passes the context and job manager on to the shared
 * job factory.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Lanes
{
    internal class JobPoolLaneFactory : IJobPoolLaneFactory
    {
        /// <summary>
        /// Null until SetContext is called; Create refuses to build a lane while it is null.
        /// </summary>
        private IJobContext? context;
        private readonly ILogManager logManager;
        /// <summary>
        /// A single JobFactory instance is handed to every lane this factory creates.
        /// </summary>
        private readonly JobFactory jobFactory;

        public JobPoolLaneFactory(ILogManager logManager)
        {
            this.logManager = logManager;
            jobFactory = new JobFactory(logManager);
        }

        public void SetContext(IJobContext context, IJobManager jobManager)
        {
            this.context = context;
            this.jobFactory.SetContext(context, jobManager);
        }

        public IJobPoolLane Create(IActivityHandle activity, IJobIdGenerator jobIdGenerator)
        {
            if (context == null)
            {
                throw new InvalidOperationException("Job execution context is not set");
            }

            return new JobPoolLane(activity, context, jobIdGenerator, jobFactory, logManager);
        }
    }
}
