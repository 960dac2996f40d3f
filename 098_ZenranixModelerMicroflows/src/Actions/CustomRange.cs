/*
 * Describes a retrieve range whose limit (the "Amount") and offset are optional microflow
 * expressions, each gated by the owning container's UseLimit and UseOffset flags. Both expressions
 * live in undo-aware fields, so every assignment, including the rewrite done when a variable is
 * renamed, goes through the undo system. Postprocess, Check, GetUsedVariables, RenameVariable and
 * CollectUsages all treat the two expressions the same way, skipping whichever one is null.
 * Validation cross-checks the container's flags against which expressions are present and then
 * delegates to each expression's own Check.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "CustomRange", SdkName = "Microflows$CustomRange")]
	public sealed class CustomRange : RetrieveRange, IPostprocess, IHasUsages
	{
		private readonly UndoAware<MicroflowExpression> _limitExpression;
		private readonly UndoAware<MicroflowExpression> _offsetExpression;

		public override bool IsList => true;

		/// <summary>
		/// Expressions are evaluated against the container's context with an Integer expected type,
		/// so both limit and offset must produce integers.
		/// </summary>
		public IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			return Container.CreateExpressionContext(DataType.Integer);
		}

		/// <summary>
		/// A fresh context is requested for each expression; a null expression is skipped, not
		/// treated as an error.
		/// </summary>
		public void Postprocess()
		{
			LimitExpression?.PostProcess(GetMicroflowExpressionContext());
			OffsetExpression?.PostProcess(GetMicroflowExpressionContext());
		}

		/// <summary>
		/// The else-if chain reports at most one configuration error. For example, with UseOffset
		/// true, UseLimit false and no offset expression, only the last branch fires and reports
		/// that no offset is specified.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (!Container.UseOffset && !Container.UseLimit)
				problems.AddError(ProblemDescriptions.CE6100__RANGE_INVALID("a custom range")).At(this);

			else if (Container.UseOffset && Container.UseLimit && OffsetExpression == null &&
			         LimitExpression == null)
				problems.AddError(ProblemDescriptions.CE6520__LIMITTEXT_AND_OFFSETTEXT_ARE_NOT_SPECIFIED(
					StringUtil.UpperCaseFirst(LimitText), OffsetText.ToLowerInvariant(), LimitText.ToLowerInvariant(),
					OffsetText.ToLowerInvariant())).At(this);

			else if (!Container.UseOffset && LimitExpression == null)
				problems.AddError(ProblemDescriptions.CE6098__NO_X_SPECIFIED(LimitText.ToLowerInvariant())).At(this);

			else if (!Container.UseLimit && OffsetExpression == null)
				problems.AddError(ProblemDescriptions.CE6098__NO_X_SPECIFIED(OffsetText.ToLowerInvariant())).At(this);


			// These checks run regardless of the chain above: an expression set while its flag is
			// off is flagged on its own property, and it is still validated.
			if (LimitExpression != null)
			{
				if (!Container.UseLimit)
					problems.AddError(ProblemDescriptions.CE6100__RANGE_INVALID(LimitText.ToLowerInvariant())).AtProperty(this, LimitText);
				LimitExpression.Check(this, problems, LimitText);
			}

			if (OffsetExpression != null)
			{
				if (!Container.UseOffset)
					problems.AddError(ProblemDescriptions.CE6100__RANGE_INVALID(OffsetText.ToLowerInvariant())).AtProperty(this, OffsetText);
				OffsetExpression.Check(this, problems, OffsetText);
			}
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			// Limit variables come before offset variables, and a name used in both expressions
			// appears twice in the list.
			var variables = new List<string>();
			if (LimitExpression != null)
				variables.AddRange(LimitExpression.GetReferredVariables());
			if (OffsetExpression != null)
				variables.AddRange(OffsetExpression.GetReferredVariables());
			return variables;
		}

		public override void RenameVariable(string oldName, string newName)
		{
			// RenameVariable returns an expression that is stored back through the undo-aware
			// setter, so the rename can be undone.
			if (LimitExpression != null)
				LimitExpression = LimitExpression.RenameVariable(oldName, newName);
			if (OffsetExpression != null)
				OffsetExpression = OffsetExpression.RenameVariable(oldName, newName);
		}

		public CustomRange(IRangeContainer container) : base(container)
		{
			// Both expressions start null, which matches their Optional model properties.
			_limitExpression = new UndoAware<MicroflowExpression>(this, null);
			_offsetExpression = new UndoAware<MicroflowExpression>(this, null);
		}

		[ModelProperty("LimitExpression", RetentionType.Composite, SdkName = "limitExpression", Optional = true)]
		public MicroflowExpression LimitExpression
		{
			get => _limitExpression.Value;
			set => _limitExpression.Value = value;
		}

		[ModelProperty("OffsetExpression", RetentionType.Composite, SdkName = "offsetExpression", Optional = true)]
		public MicroflowExpression OffsetExpression
		{
			get => _offsetExpression.Value;
			set => _offsetExpression.Value = value;
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// The usage labels are fixed English strings and do not use the localized LimitText or
			// OffsetText.
			if (LimitExpression != null)
				LimitExpression.CollectUsages(addUsage, this, "Amount expression", null);

			if (OffsetExpression != null)
				OffsetExpression.CollectUsages(addUsage, this, "Offset expression", null);
		}

        public override string GetHelpPageName()
        {
            return "retrieve";
        }
    }
}
