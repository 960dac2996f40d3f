/*
 * Abstract base for queue configurations, each a document object contained by a Queue.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "QueueConfig", SdkName = "Queues$QueueConfig")]
public abstract class QueueConfig : Zenranix.Modeler.Common.DocumentObject<Queue>
{
    protected QueueConfig (Queue container) : base(container)
    {
    }
}
