/*
 * Decision condition that holds a microflow expression in an undo-aware field, alongside a
 * separately contained expression model that starts as a NoExpression placeholder. Its data type
 * is worked out against the containing element's expression context, and is Unknown while no
 * expression is set. Checking reports a required-property error for a missing expression and
 * otherwise hands off to the expression's own check. Postprocessing and usage collection both do
 * nothing when the expression is null.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ExpressionSplitCondition", SdkName = "Microflows$ExpressionSplitCondition")]
	public sealed class ExpressionSplitCondition : SplitCondition, IPostprocess, IHasUsages
	{
		private readonly UndoAware<MicroflowExpression> _expression;

		private readonly UndoAware<Expression> _expressionModel;

		public override DataType Type
		{
			get
			{
				if (Expression != null)
				{
					return Expression.GetExpressionType(Container.CreateExpressionContext());
				}
				return DataType.Unknown;
			}
		}

		[ModelProperty("Expression", RetentionType.Flat, SdkName = "expression", Optional = true)]
		public MicroflowExpression Expression
		{
			get
			{
				return _expression.Value;
			}
			set
			{
				_expression.Value = value;
			}
		}

		[ModelProperty("ExpressionModel", RetentionType.Containment, SdkName = "expressionModel")]
		public Expression ExpressionModel
		{
			get
			{
				return _expressionModel.Value;
			}
			set
			{
				// The expression model may never be null. The setter takes ownership of the new
				// value by pointing its Container back at this condition.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_expressionModel.Value = value;
				value.Container = this;
			}
		}

		public override IEnumerable<Pointer<string>> Variables => MicroflowExpression.GetVariables(this, _expression);

		public void Postprocess()
		{
			if (Expression != null)
			{
				Expression.PostProcess(Container.CreateExpressionContext());
			}
		}

		public override void Check(IProblems problems)
		{
			if (Expression == null)
			{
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
			// The expression starts null, which Check reports as an error until one is set.
			_expression = new UndoAware<MicroflowExpression>(this, null, false);
			// The model starts as a NoExpression owned by this condition, so the getter never
			// returns null.
			_expressionModel = new UndoAware<Expression>(this, new NoExpression(this), false);
		}

		/// <summary>
		/// The interface entry point wraps the raw callback in a UsagesInfo and forwards it to the
		/// public overload.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
			if (Expression != null)
			{
				Expression.CollectUsages(this, usages, "Expression");
			}
		}

		public override string GetHelpPageName()
		{
			return "decisions";
		}
	}
}
