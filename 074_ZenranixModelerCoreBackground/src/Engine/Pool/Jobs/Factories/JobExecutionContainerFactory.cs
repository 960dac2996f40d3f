/*
 * Creates execution containers for jobs, all sharing one job context and log manager. SetContext
 * must be called before Create, which otherwise throws InvalidOperationException.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Utility.Logging;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
    internal class JobExecutionContainerFactory : IJobExecutionContainerFactory
    {
        private readonly ILogManager logManager;
        private IJobContext? context;

        public JobExecutionContainerFactory(ILogManager logManager)
        {
            this.logManager = logManager;
        }

        /// <summary>
        /// Replaces the context for containers created afterwards; existing containers keep the
        /// context they were given.
        /// </summary>
        public void SetContext(IJobContext context)
        {
            this.context = context;
        }

        public IJobExecutionContainer Create(IJobHandle job)
        {
            if (context == null)
            {
                throw new System.InvalidOperationException("Job execution context is not set");
            }

            return new JobExecutionContainer(job, context, logManager);
        }
    }
}
