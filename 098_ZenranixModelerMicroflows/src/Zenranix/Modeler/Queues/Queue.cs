/*
 * Task queue document that owns exactly one queue configuration and validates its thread count. A
 * new queue starts with a BasicQueueConfig. Assigning Config rejects null and makes this queue the
 * new config's container. Check runs the base checks first. It then takes the parallelism
 * expression from a BasicQueueConfig and reports an error when that expression is missing, when
 * its constant value is above 1000, or when the value is zero or below.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Storage.ModelClass("Queues", "Queue", SdkName = "Queues$Queue")]
public sealed class Queue : Zenranix.Modeler.Common.NamedDocument
{
    private static readonly long MAX_THREADS = 1000L;

    private readonly Zenranix.Modeler.Undo.UndoAware<QueueConfig> _config ;

    public override void Check (Zenranix.Modeler.Common.IProblems problems)
    {
        base.Check(problems);
        var parallelism = GetParallelism();
        if (parallelism == null)
            problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE7050__QUEUE_THREADS_UNDEFINED).AtProperty(this, "Threads");

        // Range checks only run when the expression yields a constant long; other expressions
        // raise no range error here.
        var constantValue = Zenranix.Modeler.Microflows.Expressions.MicroflowExpression.GetConstantLongFromMicroflowExpression(parallelism);
        if (constantValue.HasValue)
        {
            long threads = constantValue.Value;
            // For example, a constant 1001 gives the too-high error, 0 or -5 gives the too-low
            // error, and 1 through 1000 pass.
            if (threads > MAX_THREADS)
                problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE7052__QUEUE_THREADS_TOO_HIGH(threads.ToString(), MAX_THREADS.ToString())).AtProperty(this, "Threads");
            if (threads <= 0L)
                problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE7051__QUEUE_THREADS_TOO_LOW(threads.ToString())).AtProperty(this, "Threads");
        }
    }

    private Zenranix.Modeler.Microflows.Expressions.MicroflowExpression GetParallelism ()
    {
        // Only BasicQueueConfig carries a parallelism expression. Any other config type yields
        // null, which Check reports as undefined threads.
        if (Config is BasicQueueConfig basicConfig)
            return basicConfig.ParallelismExpression;
        return null;
    }

    public Queue (Zenranix.Modeler.Projects.IFolder container, string name) : base(container, name)
    {
        _config = new Zenranix.Modeler.Undo.UndoAware<QueueConfig>(this, new BasicQueueConfig(this), false);
    }

    [Zenranix.Common.UsedImplicitly]
    private Queue (Zenranix.Modeler.Projects.IFolder container) : this(container, "")
    {
    }
    
    [Zenranix.Modeler.Storage.ModelProperty("Config", Zenranix.Modeler.Storage.RetentionType.Default, SdkName = "config")]
    public QueueConfig Config
    {
        get
        {
            return _config.Value;
        }
        set
        {
            if (value == null)
                throw new System.ArgumentNullException(nameof(value));
            // Container is set after storing the value, so the config's parent always matches the
            // queue that holds it.
            _config.Value = value;
            value.Container = this;
        }
    }

    public override string GetHelpPageName ()
    {
        return "task-queue";
    }
}
