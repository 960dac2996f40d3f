/*
 * Abstract base for queue configurations owned by a Queue. It also holds the shared cap of 40
 * parallel threads that Queue.Check applies across all queues.
 */
namespace Zenranix.Modeler.Queues
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;

    [ModelClass("Queues", "QueueConfig", SdkName = "Queues$QueueConfig")]
    public abstract class QueueConfig : DocumentObject<Queue>
    {
        public const int MAXIMUM_PARALLELISM = 40;
        protected QueueConfig(Queue container) : base(container)
        {
        }
    }
}
