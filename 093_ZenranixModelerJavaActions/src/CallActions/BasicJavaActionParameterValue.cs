/*
 * Stores a Java action parameter value as a microflow expression and forwards each abstract
 * operation to that expression, treating a null expression as unset. Both Argument and
 * ArgumentModel live in undo-aware holders owned by this object. Argument is marked as included in
 * retention and ArgumentModel as excluded.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CallActions
{
	[ModelClass("Microflows", "BasicJavaActionParameterValue")]
	public sealed class BasicJavaActionParameterValue : JavaActionParameterValue, IHasUsages
	{
		private readonly UndoAware<MicroflowExpression> _argument;
		private readonly UndoAware<Expression> _argumentModel;

		/// <summary>
		/// Only whether an expression exists is checked here, not whether it is valid; Check
		/// reports problems with the expression's content.
		/// </summary>
		public override bool IsFilledIn => Argument != null;

		public override void Postprocess(IMicroflowExpressionContext context)
		{
			Argument?.PostProcess(context);
		}

		public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
		{
			return Argument?.GetExpressionType(context).EntityId;
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			return Argument?.GetReferredVariables() ?? Enumerable.Empty<string>();
		}

		public override void RenameVariable(string oldName, string newName)
		{
			// The expression's RenameVariable result is assigned back through the setter so the
			// replacement goes through the undo-aware holder; a null argument stays null.
			Argument = Argument?.RenameVariable(oldName, newName);
		}

		public override void Check(IProblemsInfo problems, string parameterText)
		{
			Argument?.Check(this, problems, parameterText);
		}

		public override MicroflowExpression GetRuntimeArgument()
		{
			return Argument;
		}

		public BasicJavaActionParameterValue([NotNull] JavaActionParameterMapping container, [CanBeNull] MicroflowExpression argument)
			: base(container)
		{
			_argument = new UndoAware<MicroflowExpression>(this, argument);
			// ArgumentModel starts as a NoExpression owned by this object rather than null, which
			// matches its setter refusing null.
			_argumentModel = new UndoAware<Expression>(this, new NoExpression(this));
		}

		/// <summary>
		/// Builds a value from the container alone by passing a null argument, so an instance made
		/// this way starts out not filled in.
		/// </summary>
		[UsedImplicitly]
		BasicJavaActionParameterValue([NotNull] JavaActionParameterMapping container) :
			this(container, null)
		{ }

		[ModelProperty("Argument", RetentionType.Included)]
		public MicroflowExpression Argument
		{
			get { return _argument.Value; }
			set { _argument.Value = value; }
		}

		[ModelProperty("ArgumentModel", RetentionType.Excluded)]
		public Expression ArgumentModel
		{
			get { return _argumentModel.Value; }
			set
			{
				if (value == null)
					throw new System.ArgumentNullException("value");
				_argumentModel.Value = value;
				// The new expression's Container is set to this object after it is stored.
				value.Container = this;
			}
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// The expression's usages are recorded under the property name "Argument"; nothing is
			// recorded while the argument is null.
			Argument?.CollectUsages(this, usages, "Argument");
		}
	}
}
