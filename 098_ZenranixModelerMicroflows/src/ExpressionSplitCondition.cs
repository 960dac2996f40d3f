/*
 * Provides a split condition based on an optional microflow expression. The split's condition type
 * is derived from that expression, which is evaluated in an expression context created by the
 * owning ExclusiveSplit. Type, post-processing, usage collection and checking all work on the
 * expression, and each treats a missing expression as a case of its own.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "ExpressionSplitCondition", SdkName = "Microflows$ExpressionSplitCondition")]
    public sealed class ExpressionSplitCondition : SplitCondition, IPostprocess, IHasUsages
    {
        private readonly UndoAware<MicroflowExpression> _expression;

        public override DataType Type
        {
            get
            {
                if (Expression != null)
                {
                    // A new context is requested from the container on each read, so the type
                    // follows the variables currently in scope at the split.
                    return Expression.GetExpressionType(Container.CreateExpressionContext());
                }

                // With no expression the type is Unknown, and the owning split then skips its case
                // coverage checks.
                return DataType.Unknown;
            }
        }

        public void Postprocess()
        {
            if (Expression != null)
            {
                Expression.PostProcess(Container.CreateExpressionContext());
            }
        }

        public override IEnumerable<Pointer<string>> Variables
        {
            // Variables are read through the undo-aware field passed to the static helper.
            get { return MicroflowExpression.GetVariables(this, _expression); }
        }

        public override void Check(IProblems problems)
        {
            if (Expression == null)
            {
                // Until an expression is set, this is the only problem reported for the condition.
                problems.AddError(ProblemDescriptions.CE0080__CONDITION_PROPERTY_REQUIRED).At(this);
            }
            else
            {
                Expression.Check(this, problems, "");
            }
        }

        public ExpressionSplitCondition(ExclusiveSplit container)
            : base(container)
        {
            // The expression starts as null, so a new decision reports CE0080 until one is
            // entered.
            _expression = new UndoAware<MicroflowExpression>(this, null, false);
        }

        [ModelProperty("Expression", RetentionType.Storage, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Without an expression there is nothing to record.
            if (Expression != null)
            {
                Expression.CollectUsages(addUsage, this, "Expression", null);
            }
        }
        
        public override string GetHelpPageName()
        {
            return "decisions";
        }

    }
}
