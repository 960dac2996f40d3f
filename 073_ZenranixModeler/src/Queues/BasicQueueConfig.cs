/*
 * Concrete queue configuration that holds a thread count. The count is stored through UndoAware so
 * edits take part in undo, and it starts at DEFAULT_PARALLELISM (one).
 */
namespace Zenranix.Modeler.Queues
{
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    [ModelClass("Queues", "BasicQueueConfig", SdkName = "Queues$BasicQueueConfig")]
    public sealed class BasicQueueConfig : QueueConfig
    {
        public const int DEFAULT_PARALLELISM = 1;

        /// <summary>
        /// Backing store for Parallelism; every read and write goes through its Value.
        /// </summary>
        private readonly UndoAware<int> _parallelism;

        public BasicQueueConfig(Queue container) : base(container)
        {
            _parallelism = new UndoAware<int>(this, DEFAULT_PARALLELISM);
        }

        [ModelProperty("Parallelism", RetentionType.Always, SdkName = "parallelism")]
        public int Parallelism
        {
            get => _parallelism.Value;
            set => _parallelism.Value = value;
        }
    }
}
