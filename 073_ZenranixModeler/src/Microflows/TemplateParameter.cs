/*
 * One argument of a template, filling the placeholder numbered by its position in the template's
 * parameter list. It holds an optional, persistently stored expression and a separate expression
 * model child that starts as NoExpression; both are undo-aware. Checking reports an error when no
 * expression is set, post-processing resolves the expression in the template's context, and usage
 * collection walks the expression.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows;

[ModelClass("Microflows", name: "TemplateParameter", SdkName = "Microflows$TemplateArgument")]
public sealed class TemplateParameter : DocumentObject<Template>, IPostprocess, IHasUsages
{
    private readonly UndoAware<MicroflowExpression> _expression;
    /// <summary>
    /// Starts as a NoExpression owned by this parameter, and the setter refuses null, so the model
    /// is never null.
    /// </summary>
    private readonly UndoAware<Expression> _expressionModel;

    public TemplateParameter(Template template, MicroflowExpression expression) : base(template)
    {
        _expression = new UndoAware<MicroflowExpression>(this, expression);
        _expressionModel = new UndoAware<Expression>(this, new NoExpression(this));
    }

    public TemplateParameter(Template container) : base(container)
    {
        _expression = new UndoAware<MicroflowExpression>(this, null);
        _expressionModel = new UndoAware<Expression>(this, new NoExpression(this));
    }

    [ModelProperty(name: "Expression", retention: RetentionType.Persistent, SdkName = "expression", Optional = true)]
    public MicroflowExpression Expression
    {
        get { return _expression.Value; }
        set { _expression.Value = value; }
    }

    [ModelProperty(name: "ExpressionModel", retention: RetentionType.Child, SdkName = "expressionModel")]
    public Expression ExpressionModel
    {
        get => _expressionModel.Value;

        set
        {
            // Null is rejected; a new model is reparented to this parameter after it is stored.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            _expressionModel.Value = value;
            value.Container = this;
        }
    }

    public string PlaceHolderIndex
    {
        get
        {
            // The index is 1-based and is computed from the current list position, so it changes
            // when parameters are moved or removed.
            var index = Container.Parameters.IndexOf(this) + 1;
            // The third parameter gives "{3}"; a parameter not in the list gives "{0}" because
            // IndexOf returns -1.
            return "{" + index + "}";
        }
    }

    public void Postprocess()
    {
        Expression?.PostProcess(Container.GetMicroflowExpressionContext());
    }

    internal void Check(IProblems problems)
    {
        // An expression that is present checks itself; only a missing one yields the no-expression
        // error.
        if (Expression != null)
        {
            Expression.Check(this, problems);
            return;
        }

        problems.AddError(ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED).At(this);
    }

    /// <summary>
    /// The interface callback is wrapped in UsagesInfo and forwarded to the public overload.
    /// </summary>
    void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
    public void CollectUsages(UsagesInfo usages)
    {
        if (Expression is not null)
        {
            Expression.CollectUsages(this, usages, "Expression");
        }
    }
}
