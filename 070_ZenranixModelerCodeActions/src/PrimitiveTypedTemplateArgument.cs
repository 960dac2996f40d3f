/*
 * A typed template argument whose value is a microflow expression of a chosen primitive type,
 * which defaults to String. Check reports an error when no expression is set. Postprocessing
 * evaluates the expression against a context built for the data type derived from Type. Renaming,
 * used variables and usage collection all delegate to the expression and tolerate its absence.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.CodeActions
{
    [ModelClass("Microflows", "PrimitiveTypedTemplateArgument", SdkName = "Microflows$PrimitiveTypedTemplateArgument")]
    public sealed class PrimitiveTypedTemplateArgument : TypedTemplateArgument, IPostprocess, IHasUsages
    {
        private readonly UndoAware<MicroflowExpression> _expression;
        private readonly UndoAware<TypedTemplateArgumentType> _type;

        public const TypedTemplateArgumentType DEFAULT_TYPE = TypedTemplateArgumentType.String;

        [ModelProperty("Expression", RetentionType.Default, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get => _expression.Value;
            set => _expression.Value = value;
        }

        [ModelProperty("Type", RetentionType.Default, SdkName = "type")]
        public TypedTemplateArgumentType Type
        {
            get => _type.Value;
            set => _type.Value = value;
        }
        
        public override void Check(IProblems problems)
        {
            // A null expression is reported as CE0152 instead of being checked.
            if (Expression != null)
                Expression.Check(this, problems);
            else
                problems.AddError(ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED).At(this);
        }

        public override string GetValueDisplayString()
        {
            // Returns null when no expression is set.
            return Expression?.ToString();
        }

        public override string GetTypeDisplayString()
        {
            return Type.GetCaption();
        }

        public override void RenameVariable(string oldName, string newName)
        {
            // The renamed expression is assigned back through the setter, so the change goes
            // through the undo-aware field.
            Expression = Expression?.RenameVariable(oldName, newName);
        }

        public override IList<string> GetUsedVariables()
        {
            // Falls back to a new empty list, so callers never receive null.
            return Expression?.GetReferredVariables() ?? new List<string>();
        }

        public void Postprocess()
        {
            // The context is created for Type's data type. After Type changes, the next
            // postprocess uses the new type.
            Expression?.PostProcess(Container.CreateExpressionContext(Type.ToDataType()));
        }

        public PrimitiveTypedTemplateArgument(TypedTemplate container) : base(container)
        {
            _expression = new UndoAware<MicroflowExpression>(this, null);
            // Type starts as DEFAULT_TYPE, while the expression starts empty and fails Check until
            // set.
            _type = new UndoAware<TypedTemplateArgumentType>(this, DEFAULT_TYPE);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            Expression?.CollectUsages(this, new UsagesInfo(addUsage), "Expression");
        }
    }
}
