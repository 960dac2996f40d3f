/*
 * Base class for list operations configured by one expression, held in an undo-aware field. The
 * expression's context adds a variable named "currentObject" of the list's entity to the scope and
 * expects a Boolean. Postprocess, Check, renaming, used variables and usages each extend the base
 * list operation with the expression.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ExpressionListOperation", SdkName = "Microflows$ExpressionListOperation")]
    public abstract class ExpressionListOperation : ListOperation, IPostprocess, IHasUsages
    {
        private readonly UndoAware<MicroflowExpression> _expression;

        public IMicroflowExpressionContext CreateExpressionContextForEntity(IEntity entity)
        {
            // Without an entity no currentObject is added, and the container's default context is
            // used.
            if (entity == null)
            {
                return Container.CreateExpressionContext();
            }

            var currentObject = new Variable("currentObject", DataType.Object(entity), true, null);
            return Container
                .GetMicroflow()
                ?.CreateExpressionContext(Container.ScopeVariables.Append(currentObject), DataType.Boolean);
        }

        public void Postprocess()
        {
            // The entity comes from the list's type, so the context matches the list that is
            // currently selected.
            Expression?.PostProcess(CreateExpressionContextForEntity(GetListType().EntityId.Resolve(this)));
        }

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            Expression = Expression?.RenameVariable(oldName, newName);
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            var enumerable = base.GetUsedVariables();
            if (Expression != null)
            {
                enumerable = enumerable.Concat(Expression.GetReferredVariables())
                    .Where(variable => variable != "currentObject");
            }

            return enumerable;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (Expression == null)
            {
                problems.AddError(ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED).At(this);
                return;
            }

            // The expression is checked against this operation rather than against its container.
            Expression.Check(this, problems, "");
        }

        protected ExpressionListOperation(ListOperationAction container) : base(container)
        {
            _expression = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("Expression", RetentionType.Relational, Optional = true, SdkName = "expression")]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            if (Expression != null)
            {
                Expression.CollectUsages(addUsage, this, "Expression");
            }
        }
    }
}
