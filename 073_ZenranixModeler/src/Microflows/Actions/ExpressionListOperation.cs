/*
 * Base for list operations driven by an expression that is evaluated against each list element,
 * exposed to it as currentObject. It keeps the expression in step with variable renames, usage
 * collection and validation, and postprocesses it in a context that holds the list's entity. The
 * nested FormPart shows an expression editor that is built in the same context. Subclasses only
 * supply the result type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ExpressionListOperation", SdkName = "Microflows$ExpressionListOperation")]
    public abstract class ExpressionListOperation : ListOperation, IPostprocess, IHasUsages
    {
        /// <summary>
        /// The expression that is edited and checked; it starts as null, which Check reports as a
        /// missing expression.
        /// </summary>
        private readonly UndoAware<MicroflowExpression> _expression;
        /// <summary>
        /// Second expression slot, filled at creation with a NoExpression owned by this operation
        /// so it is never null.
        /// </summary>
        private readonly UndoAware<Expression> _expressionModel;

        public override IFormPart GetFormPart(List<Variable> scopeVariables)
        {
            return new FormPart(this, scopeVariables);
        }


        /// <summary>
        /// If the entity is unknown, the action's default context is used. Otherwise the scope
        /// gains a currentObject variable of that entity and the expected result is Boolean.
        /// </summary>
        private IMicroflowExpressionContext CreateExpressionContextForEntity(IEntity entity)
        {
            if (entity == null)
            {
                return Container.CreateExpressionContext();
            }
            else
            {
                var variable = new Variable("currentObject", DataType.Object(entity), true);
                // Returns null when the container is not part of a microflow.
                return Container.GetMicroflow()?.CreateExpressionContext(Container.ScopeVariables.Append(variable), DataType.Boolean);
            }
        }

        /// <summary>
        /// Resolves the input list's entity and reparses the expression against the matching
        /// context; nothing happens when there is no expression.
        /// </summary>
        public void Postprocess()
        {

            var entity = GetListType().EntityId.Resolve<IEntity>(this);
            Expression?.PostProcess(CreateExpressionContextForEntity(entity));
        }

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            // Replaces the expression with the renamed copy; a null expression stays null.
            Expression = Expression?.RenameVariable(oldName, newName);
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            IEnumerable<string> vars = base.GetUsedVariables();
            if (Expression != null)
                vars = vars.Concat(Expression.GetReferredVariables())
                                .Where(variable => variable != "currentObject");
            return vars;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // A missing expression is an error; otherwise the expression reports its own problems.
            if (Expression == null)
            {
                problems.AddError(ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED).At(this);
            }
            else
            {
                Expression.Check(this, problems);
            }
        }

        protected ExpressionListOperation(ListOperationAction container) : base(container)
        {
            _expression = new UndoAware<MicroflowExpression>(this, null);
            _expressionModel = new UndoAware<Expression>(this, new NoExpression(this));
        }

        [ModelProperty("Expression", RetentionType.External, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        [ModelProperty("ExpressionModel", RetentionType.Internal, SdkName = "expressionModel")]
        public Expression ExpressionModel
        {
            get { return _expressionModel.Value; }
            set
            {
                // Rejects null to keep the non-null rule of this slot, then makes this operation
                // the new expression's container.
                if (value == null) throw new ArgumentNullException("value");
                _expressionModel.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The explicit interface member wraps the callback and forwards it to the overridable
        /// CollectUsages.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public virtual void CollectUsages(UsagesInfo usages)
        {
            if (Expression != null)
                Expression.CollectUsages(this, usages, "Expression");
        }

        private class FormPart : ListOperationFormPart
        {
            private readonly ExpressionListOperation elo;

            public FormPart(ExpressionListOperation elo, IList<Variable> scopeVariables) : base(elo, scopeVariables)
            {
                this.elo = elo;
            }

            public override void CollectControls(IGroup grp)
            {
                base.CollectControls(grp);

                this.AddExpressionEditor(grp);
            }

            private void AddExpressionEditor(IGroup grp)
            {
                // The entity is resolved once, when the editor is added; each later context
                // request reuses it.
                var entity = elo.GetListType().EntityId.Resolve<IEntity>(elo);
                grp.AddExpressionEditor("Expression", PointerUtil.New(() => elo.Expression, v => elo.Expression = v)
                    , () => this.elo.CreateExpressionContextForEntity(entity));
            }
        }
    }
}
