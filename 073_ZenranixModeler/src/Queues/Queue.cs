/*
 * Named model document for a task queue that owns a replaceable QueueConfig and checks its thread
 * count against the project's other queues. Check adds up the parallelism of every other Queue
 * document in the system, app store and user modules. It reports an error when this queue's count
 * is negative or when the combined total exceeds QueueConfig.MAXIMUM_PARALLELISM.
 */
namespace Zenranix.Modeler.Queues
{
    using System;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    [ModelClass("Queues", "Queue", SdkName = "Queues$Queue")]
    public sealed class Queue : NamedDocument
    {
        private readonly UndoAware<QueueConfig> _config;

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            var parallelism = GetParallelism();
            var otherQueues = GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser).SelectMany(module => module.GetDocuments(true, false)).OfType<Queue>();
            // The filter leaves this queue out of the sum. Example: this queue asks for 10 and the
            // others total 35, so 10 + 35 = 45 exceeds 40 and the error is raised.
            var totalParallelism = otherQueues.Where(queue => queue != this).Select(queue => queue.GetParallelism()).Sum();

            if (parallelism < 0 || parallelism + totalParallelism > QueueConfig.MAXIMUM_PARALLELISM)
            {
                problems.AddError(ProblemDescriptions.CE7034__GIVEN_THREAD_COUNT_IS_HIGHER_THAN_THE_MAXIMUM_FOR_THE_QUEUE(parallelism.ToString(), totalParallelism.ToString(), QueueConfig.MAXIMUM_PARALLELISM.ToString())).AtProperty(this, $"Threads ({QueueConfig.MAXIMUM_PARALLELISM} is the max)");
            }
        }

        /// <summary>
        /// Only BasicQueueConfig carries a thread count, so any other config counts as 0, both here
        /// and in other queues' totals.
        /// </summary>
        private int GetParallelism()
        {
            if (this.Config is BasicQueueConfig basicQueueConfig)
            {
                return basicQueueConfig.Parallelism;
            }

            return 0;
        }

        public Queue(IFolder container, string name) : base(container, name)
        {
            // Every new queue starts with a BasicQueueConfig, so Config is non-null from
            // construction.
            _config = new UndoAware<QueueConfig>(this, new BasicQueueConfig(this));
        }

        [UsedImplicitly]
        private Queue(IFolder container) : this(container, "")
        {
        }

        [ModelProperty("Config", RetentionType.Always, SdkName = "config")]
        public QueueConfig Config
        {
            get => _config.Value;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                _config.Value = value;
                // Sets the config's Container to this queue, so the config always points back at
                // the queue it is assigned to.
                value.Container = this;
            }
        }

        public override string GetHelpPageName()
        {
            return "task-queue";
        }
    }
}
