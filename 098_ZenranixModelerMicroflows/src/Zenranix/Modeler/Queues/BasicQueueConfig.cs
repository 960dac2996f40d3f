/*
 * Queue configuration that stores the parallelism as a microflow expression and keeps a
 * cluster-wide flag. Each value sits in an undo-aware holder bound to this object, and the
 * properties read and write through those holders. CollectUsages passes the parallelism
 * expression's references to the callback. Queue.Check reads the same expression to validate the
 * thread count.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "BasicQueueConfig", SdkName = "Queues$BasicQueueConfig")]
public sealed class BasicQueueConfig : QueueConfig, Zenranix.Modeler.Common.IHasUsages, Zenranix.Modeler.Storage.IStorageObject
{
    public const bool DEFAULT_CLUSTER_WIDE = false;

    private readonly Zenranix.Modeler.Undo.UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression> _parallelismExpression ;
    private readonly Zenranix.Modeler.Undo.UndoAware<bool> _clusterWide ;
    
    /// <summary>
    /// Old threads property is kept to be able to open old applications.
    /// </summary>
    [Zenranix.Modeler.Storage.ModelProperty("Parallelism", Zenranix.Modeler.Storage.RetentionType.None)]
    public int OldParallelism { get; set; }

    public BasicQueueConfig (Queue container) : base(container)
    {
        // The default expression is the constant "1", which Queue.Check reads as one thread. That
        // is inside its accepted range of 1 to 1000.
        _parallelismExpression = new Zenranix.Modeler.Undo.UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression>(this, Zenranix.Modeler.Microflows.Expressions.MicroflowExpression.FromString("1"), false);
        _clusterWide = new Zenranix.Modeler.Undo.UndoAware<bool>(this, DEFAULT_CLUSTER_WIDE, false);
    }
    
    /// <summary>
    /// Marked optional and settable to null, so later readers must allow for a missing expression.
    /// </summary>
    [Zenranix.Modeler.Storage.ModelProperty("ParallelismExpression", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "parallelismExpression", Optional = true)]
    public Zenranix.Modeler.Microflows.Expressions.MicroflowExpression ParallelismExpression
    {
        get
        {
            return _parallelismExpression.Value;
        }
        set
        {
            _parallelismExpression.Value = value;
        }
    }

    [Zenranix.Modeler.Storage.ModelProperty("ClusterWide", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "clusterWide")]
    public bool ClusterWide
    {
        get
        {
            return _clusterWide.Value;
        }
        set
        {
            _clusterWide.Value = value;
        }
    }

    public void CollectUsages (Zenranix.Modeler.Common.AddUsageCallback addUsage)
    {
        // Because the expression may be null, the guard skips usage collection rather than calling
        // through a null reference.
        if (ParallelismExpression != null)
            ParallelismExpression.CollectUsages(addUsage, this, "Parallelism expression", null);
    }
}
