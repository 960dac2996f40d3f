/*
 * Abstract base for queue retry policies; fixed and exponential retry derive from it, under any
 * document object container.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "QueueRetry", SdkName = "Queues$QueueRetry")]
public abstract class QueueRetry : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Common.IDocumentObject>
{
    protected QueueRetry (Zenranix.Modeler.Common.IDocumentObject container) : base(container)
    {
    }
}
