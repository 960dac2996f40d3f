/*
 * Holds the optional microflow expression passed as the argument for one code action parameter,
 * and passes post-processing, checks, variable queries, renames and usage collection on to that
 * expression. When no argument is set, each of these does nothing or returns an empty or null
 * result. The argument sits in an UndoAware wrapper, so every assignment goes through it,
 * including the one made by RenameVariable. GetEntityId derives the entity from the expression's
 * type as resolved in the given context.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions.CallActions
{
    [ModelClass("Microflows", "BasicCodeActionParameterValue", SdkName = "Microflows$BasicCodeActionParameterValue", OldQualifiedNames = new [] {"Microflows$BasicJavaActionParameterValue"})]
    public sealed class BasicCodeActionParameterValue : ExpressionBasedCodeActionParameterValue, IHasUsages
    {
	    private readonly UndoAware<MicroflowExpression> _argument;

	    // Being filled in means only that an expression is present; it says nothing about whether
	    // that expression is valid.
	    public override bool IsFilledIn => Argument != null;

	    public override void Postprocess(IMicroflowExpressionContext context)
	    {
		    Argument?.PostProcess(context);
	    }

	    public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
	    {
		    MicroflowExpression? expression = Argument;
		    if (expression == null)
		    {
			    return null;
		    }
		    // The entity comes from the expression's resolved type, so the answer depends on the
		    // context passed in.
		    return expression.GetExpressionType(context).EntityId;
	    }

	    public override IEnumerable<string> GetUsedVariables()
	    {
		    IEnumerable<string> variables = Argument?.GetReferredVariables();
		    // A missing argument makes the ?. chain null, and this falls back to an empty sequence
		    // so callers never get null.
		    return variables ?? Enumerable.Empty<string>();
	    }

	    public override void RenameVariable(string oldName, string newName)
	    {
		    // The renamed expression is assigned back through the property, so the change is
		    // undo-aware; a null argument stays null.
		    Argument = Argument?.RenameVariable(oldName, newName);
	    }

	    public override void Check(IProblems problems, string parameterText)
	    {
		    // This value is passed as the owner, so any problems found in the expression are
		    // reported against the parameter value.
		    Argument?.Check(this, problems, parameterText);
	    }

	    public override MicroflowExpression GetValueExpression()
	    {
		    return Argument;
	    }

	    public BasicCodeActionParameterValue(CodeActionParameterMapping container, MicroflowExpression argument) : base(container)
	    {
		    _argument = new UndoAware<MicroflowExpression>(this, argument);
	    }

        // Builds an instance with no argument, so IsFilledIn is false until Argument is set.
        [UsedImplicitly]
        private BasicCodeActionParameterValue(CodeActionParameterMapping container)
                : this(container, null)
        {
        }

        [ModelProperty("Argument", RetentionType.CustomHasChanges, SdkName = "argument", Optional = true)]
	    public MicroflowExpression Argument
	    {
		    get => _argument.Value;
		    set => _argument.Value = value;
	    }

	    // Declared with new, so it hides the inherited CollectUsages rather than overriding it;
	    // usages are reported under the property name "Argument".
	    public new void CollectUsages(AddUsageCallback addUsage)
	    {
		    if (Argument != null)
		    {
			    Argument.CollectUsages(this, new UsagesInfo(addUsage), "Argument");
		    }
	    }
    }
}
