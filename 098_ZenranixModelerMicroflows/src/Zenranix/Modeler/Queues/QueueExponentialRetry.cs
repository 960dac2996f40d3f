/*
 * Exponential retry policy for a queue. It holds a retry count, an initial and a maximum interval,
 * and the unit both intervals are measured in. The constructor creates each value's undo-aware
 * holder with its default, and the properties read and write straight through those holders. No
 * validation or interval arithmetic happens here. QueueRetryIntervalTypeExtensions.ToSeconds turns
 * an interval plus its unit into seconds.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "QueueExponentialRetry", SdkName = "Queues$QueueExponentialRetry")]
public sealed class QueueExponentialRetry : QueueRetry
{
    public const int DEFAULT_RETRIES = 10;
    /// <summary>
    /// With the default Seconds unit, the first interval is 1 second.
    /// </summary>
    public const int DEFAULT_INITIAL_INTERVAL = 1;
    /// <summary>
    /// ToSeconds keeps 86400 as 86400 in Seconds, which is one day. If IntervalType is switched to
    /// Minutes without changing this number, the same value becomes 5184000 seconds.
    /// </summary>
    public const int DEFAULT_MAXIMUM_INTERVAL = 86400;
    public const QueueRetryIntervalType DEFAULT_INTERVAL_TYPE = QueueRetryIntervalType.Seconds;

    /// <summary>
    /// The properties below store any int as given, so zero or negative counts and intervals are
    /// not rejected here.
    /// </summary>
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _retries ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _initialInterval ;
    private readonly Zenranix.Modeler.Utility.UndoAware<int> _maximumInterval ;
    private readonly Zenranix.Modeler.Utility.UndoAware<QueueRetryIntervalType> _intervalType ;

    /// <summary>
    /// The container is typed as any document object, so the policy can sit under QueueSettings,
    /// whose Retry setter re-points Container on assignment.
    /// </summary>
    public QueueExponentialRetry (Zenranix.Modeler.Common.IDocumentObject container) : base(container)
    {
        _retries = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_RETRIES, false);
        _initialInterval = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_INITIAL_INTERVAL, false);
        _maximumInterval = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_MAXIMUM_INTERVAL, false);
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

    [Zenranix.Modeler.Storage.ModelProperty("InitialInterval", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "initialInterval")]
    public int InitialInterval
    {
        get
        {
            return _initialInterval.Value;
        }
        set
        {
            _initialInterval.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("MaximumInterval", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "maximumInterval")]
    public int MaximumInterval
    {
        get
        {
            return _maximumInterval.Value;
        }
        set
        {
            _maximumInterval.Value = value;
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
