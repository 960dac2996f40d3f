/*
 * Holds the binary content expression of a microflow action's request and keeps it in step with
 * the microflow. It validates the expression, rewrites variable names in it, reports the variables
 * and usages it refers to, and post-processes it. Each of these skips a null expression, except
 * Check, which reports it as an error. Its expression context expects a binary result and takes
 * scope variables from the action's container.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[ModelClass("Microflows", "BinaryRequestHandling", SdkName = "Microflows$BinaryRequestHandling", IndependentProperties = true)]
public sealed class BinaryRequestHandling : RequestHandling, IPostprocess, ITemplateContainer, IHasUsages {
    private readonly UndoAware<MicroflowExpression> _expression;

    [ModelProperty("Expression", RetentionType.Memory, SdkName = "expression", Optional = true)]
    public MicroflowExpression Expression {
        get { return _expression.Value; }
        set { _expression.Value = value; }
    }

    /// <summary>
    /// This is built anew on each read, so it reflects the container's current scope variables. The
    /// expected type is always binary.
    /// </summary>
    public MicroflowExpressionContext ExpressionContext =>
        new MicroflowExpressionContext(Container, Container.Container.ScopeVariables,
            DataType.Binary);

    /// <summary>
    /// The expression context the template container asks for is the one of the expression.
    /// </summary>
    public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes) => ExpressionContext;

    public BinaryRequestHandling(MicroflowAction container)
        : base(container) {
        _expression = new UndoAware<MicroflowExpression>(this, null);
    }

    public override void Check(IProblems problems) {
        if (Expression == null) {
            problems.AddError(ProblemDescriptions.CE0176__BINARY_CONTENT_REQUIRED_FOR_HTTP_REQUEST)
                .At(this);
        } else {
            Expression.Check(this, problems, "");
        }
    }

    /// <summary>
    /// The result of RenameVariable is assigned back through the property, so the new expression is
    /// stored in the undo-aware field. A null expression stays null.
    /// </summary>
    public override void RenameVariable(string oldName, string newName) {
        Expression = Expression?.RenameVariable(oldName, newName);
    }

    public override void CollectVariableUsages(List<string> usages) {
        if (Expression != null) {
            usages.AddRange(Expression.GetReferredVariables());
        }
    }

    public void Postprocess() {
        Expression?.PostProcess(ExpressionContext);
    }

    public void CollectUsages(AddUsageCallback addUsage) {
        Expression?.CollectUsages(addUsage, this, "Expression");
    }
}
