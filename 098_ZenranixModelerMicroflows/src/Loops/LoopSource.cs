/*
 * Defines what drives a loop. The abstract LoopSource is owned by a LoopedActivity and exposes the
 * variables its expressions use, plus a Check hook. WhileLoopCondition is the while-condition
 * source; it holds an undo-aware expression and caption. Its expression is postprocessed in a
 * context built from the loop's scope variables plus an integer currentIndex, with Boolean as the
 * expected result type. Check reports a missing expression against the owning loop and otherwise
 * delegates to the expression. Usages are collected only when an expression is present.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Loops
{
[ModelClass("Microflows", "LoopSource", SdkName = "Microflows$LoopSource")]
public abstract class LoopSource : DocumentObject<LoopedActivity>
{
    /// <summary>
    /// Variable references used by this source, exposed as pointers so they can be read and
    /// rewritten.
    /// </summary>
    internal abstract IEnumerable<Pointer<string>> Variables { get; }

    // Overridden in WhileLoopCondition
    internal abstract void Check(IProblems problems);

    protected LoopSource(LoopedActivity container) : base(container)
    {
    }
}

[ModelClass("Microflows", "WhileLoopCondition", SdkName = "Microflows$WhileLoopCondition")]
[UIName("While (condition is true)")]
public sealed class WhileLoopCondition : LoopSource, IPostprocess, IHasUsages
{
    public const string DEFAULT_CAPTION = "";
    private readonly UndoAware<Expressions.MicroflowExpression> _whileExpression;
    private readonly UndoAware<string> _caption;

    public Expressions.IMicroflowExpressionContext GetMicroflowExpressionContext()
    {
        // currentIndex exists only in this context and is added after the loop's scope variables.
        var currentIndexVariable = new Variable("currentIndex", DataType.Integer, true);
        var variables = Container.ScopeVariables.Append(currentIndexVariable);
        return Container.GetMicroflow().CreateExpressionContext(variables, DataType.Boolean);
    }

    [ModelProperty("WhileExpression", RetentionType.Ephemeral, SdkName = "whileExpression", Optional = true)]
    public Expressions.MicroflowExpression WhileExpression
    {
        get => _whileExpression.Value;
        set => _whileExpression.Value = value;
    }

    [ModelProperty("Caption", RetentionType.Persistent, SdkName = "caption")]
    public string Caption
    {
        get => _caption.Value;
        set => _caption.Value = value;
    }

    internal override IEnumerable<Pointer<string>> Variables => Expressions.MicroflowExpression.GetVariables(this, _whileExpression);

    internal override void Check(IProblems problems)
    {
        // A missing expression is reported at the owning loop; the null-conditional call below
        // then skips checking.
        if (WhileExpression == null)
            problems.AddError(ProblemDescriptions.CE0099__LOOP_PROPERTY_REQUIRED("Expression")).At(Container);

        WhileExpression?.Check(this, problems, string.Empty);
    }

    public void Postprocess()
    {
        // Postprocess does nothing until an expression has been assigned.
        WhileExpression?.PostProcess(GetMicroflowExpressionContext());
    }

    public WhileLoopCondition(LoopedActivity container) : base(container)
    {
        // A new condition starts with no expression and an empty caption.
        _whileExpression = new UndoAware<Expressions.MicroflowExpression>(this, null);
        _caption = new UndoAware<string>(this, DEFAULT_CAPTION);
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        if (WhileExpression != null)
            WhileExpression.CollectUsages(addUsage, this, "While expression");
    }
}
}
