/*
 * Fixed retry policy for a queue: a retry count and one interval with its unit. The constructor
 * creates an undo-aware holder for each value, initialised to its default. The properties pass
 * reads and writes straight through to those holders, with no range checks, so callers must
 * validate counts and intervals themselves.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "QueueFixedRetry", SdkName = "Queues$QueueFixedRetry")]
public sealed class QueueFixedRetry : QueueRetry
{
    public const int DEFAULT_RETRIES = 3;
    /// <summary>
    /// With the default Seconds unit, ToSeconds gives 10. Switching IntervalType to Minutes turns
    /// the same 10 into 600 seconds.
    /// </summary>
    public const int DEFAULT_INTERVAL = 10;
    public const QueueRetryIntervalType DEFAULT_INTERVAL_TYPE = QueueRetryIntervalType.Seconds;

    private readonly Zenranix.Modeler.Utility.UndoAware<int> _retries ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _interval ;
    private readonly Zenranix.Modeler.Utility.UndoAware<QueueRetryIntervalType> _intervalType ;

    /// <summary>
    /// Accepts any document object as container; QueueSettings sets itself as container when this
    /// policy is assigned to its Retry.
    /// </summary>
    public QueueFixedRetry (Zenranix.Modeler.Common.IDocumentObject container) : base(container)
    {
        _retries = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_RETRIES, false);
        _interval = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_INTERVAL, false);
        _intervalType = new Zenranix.Modeler.Utility.UndoAware<QueueRetryIntervalType>(this, DEFAULT_INTERVAL_TYPE, false);
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("Retries", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "retries")]
    public int Retries
    {
        get
        {
            return _retries.Value;
        }
        set
        {
            _retries.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("Interval", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "interval")]
    public int Interval
    {
        get
        {
            return _interval.Value;
        }
        set
        {
            _interval.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("IntervalType", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "intervalType")]
    public QueueRetryIntervalType IntervalType
    {
        get
        {
            return _intervalType.Value;
        }
        set
        {
            _intervalType.Value = value;
        }
    }
}
