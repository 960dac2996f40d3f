/*
 * Creates job lockers over a job and its conditions, all sharing one job context and log manager.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Utility.Logging;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
    internal class JobLockerFactory : IJobLockerFactory
    {
        private readonly ILogManager logManager;
        private IJobContext? context;

        public JobLockerFactory(ILogManager logManager)
        {
            this.logManager = logManager;
        }

        /// <summary>
        /// A later call replaces the context used by lockers created afterwards.
        /// </summary>
        public void SetContext(IJobContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// SetContext must have been called first; otherwise this throws InvalidOperationException
        /// and no locker is created.
        /// </summary>
        public IJobLocker Create(IJob job, IEnumerable<ICondition> conditions)
        {
            if (context == null)
            {
                throw new System.InvalidOperationException("Job execution context is not set");
            }

            return new JobLocker(job, conditions, context, logManager);
        }
    }
}
