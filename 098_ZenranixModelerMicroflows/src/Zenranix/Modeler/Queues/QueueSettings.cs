/*
 * Queue settings that point to a queue by identifier and may hold a retry policy; both start null.
 * Assigning a non-null Retry makes this object the policy's container. CollectUsages reports the
 * queue identifier under the label "Queue", so references to the chosen queue are tracked.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "QueueSettings", SdkName = "Queues$QueueSettings")]
public sealed class QueueSettings : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Common.IDocumentObject>, Zenranix.Modeler.Common.IHasUsages, Zenranix.Modeler.Storage.IStorageObject
{
    private readonly Zenranix.Modeler.Utility.UndoAware<QueueIdentifier> _queueId ;
    private readonly Zenranix.Modeler.Utility.UndoAware<QueueRetry> _retry ;
    
    public QueueSettings (Zenranix.Modeler.Common.IDocumentObject container) : base(container)
    {
        // A null identifier means no queue is chosen; the property is marked optional.
        _queueId = new Zenranix.Modeler.Utility.UndoAware<QueueIdentifier>(this, null, false);
        _retry = new Zenranix.Modeler.Utility.UndoAware<QueueRetry>(this, null, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("Queue", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "queue", Optional = true)]
    public QueueIdentifier QueueId
    {
        get
        {
            return _queueId.Value;
        }
        set
        {
            _queueId.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Retry", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "retry", Optional = true)]
    public QueueRetry Retry
    {
        get
        {
            return _retry.Value;
        }
        set
        {
            _retry.Value = value;
            // Null clears the policy and skips the container update.
            if (value != null)
                value.Container = this;
        }
    }

    public void CollectUsages (Zenranix.Modeler.Common.AddUsageCallback addUsage)
    {
        // The queue identifier is passed even when null, so the callback must handle an unset
        // queue.
        addUsage(this, QueueId, "Queue", null, null, true, false);
    }
}
