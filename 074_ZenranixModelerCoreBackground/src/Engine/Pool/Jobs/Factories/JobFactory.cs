/*
 * Builds Job instances, handing each one the shared locker and container factories, the log
 * manager and the job manager. SetContext passes the job context to both inner factories and
 * stores the job manager; it must run before Create.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Utility.Logging;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
    internal class JobFactory : IJobFactory
    {
        private readonly ILogManager logManager;
        private readonly JobLockerFactory lockerFactory;
        private readonly JobExecutionContainerFactory containerFactory;
        private IJobManager? jobManager;

        public JobFactory(ILogManager logManager)
        {
            this.logManager = logManager;

            // These inner factories are owned here and shared by every job this factory creates,
            // so one SetContext call configures all of them.
            lockerFactory = new JobLockerFactory(logManager);
            containerFactory = new JobExecutionContainerFactory(logManager);
        }

        public void SetContext(IJobContext context, IJobManager jobManager)
        {
            this.jobManager = jobManager;

            lockerFactory.SetContext(context);
            containerFactory.SetContext(context);
        }

        public IJobHandle Create(
            uint id,
            IActivityHandle activity,
            IEnumerable<ICondition> conditions,
            IJobStatusListener statusListener,
            bool isManual)
        {
            // Only the job manager is checked here; a missing context is reported by the inner
            // factories when they are asked to create.
            if (jobManager == null)
            {
                throw new System.InvalidOperationException($"Unable to create a new job '{id}' instance, job manager is not provided");
            }

            return new Job(id, activity, conditions, lockerFactory, containerFactory, statusListener, isManual, logManager, jobManager);
        }
    }
}
