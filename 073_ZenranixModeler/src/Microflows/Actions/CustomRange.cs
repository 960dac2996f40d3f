/*
 * Models a user-defined retrieve range made of an amount (limit) expression and an optional offset
 * expression, and always reports itself as a list. The container's UseOffset flag decides whether
 * the offset takes part, and both Check and CollectRangeControls read it: when it is set, at least
 * one expression must exist and an offset editor is shown; when it is not, the amount is required.
 * Both expressions are handled against a context the container builds for an Integer result, and
 * Postprocess, the editors and the checks all use it. Variable queries, renames and usage
 * collection each visit whichever expressions are present.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "CustomRange", SdkName = "Microflows$CustomRange")]
	public sealed class CustomRange : Range, IPostprocess, IHasUsages
	{
		/// <summary>
		/// Undo-tracked stores behind LimitExpression and OffsetExpression. The constructor gives
		/// them no explicit initial value, so the methods below null-check them before use.
		/// </summary>
		private readonly UndoAware<MicroflowExpression> _limitExpression;
		private readonly UndoAware<MicroflowExpression> _offsetExpression;

		/// <summary>
		/// Contained expression models. The constructor starts them as NoExpression and their
		/// setters reject null.
		/// </summary>
		private readonly UndoAware<Expression> _limitExpressionModel;

		private readonly UndoAware<Expression> _offsetExpressionModel;

		public override bool IsList
		{
			get { return true; }
		}

		/// <summary>
		/// Asks the container for a context that expects a single Integer result. A new context is
		/// created on each call, so Postprocess builds a separate one for each expression.
		/// </summary>
		private IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			return Container.CreateExpressionContext(new[] { DataType.Integer });
		}

		public void Postprocess()
		{
			LimitExpression?.PostProcess(GetMicroflowExpressionContext());
			OffsetExpression?.PostProcess(GetMicroflowExpressionContext());
		}

		public override void Check(IProblems problems)
		{
			// With offsets enabled, either expression alone is enough; for example, an offset of
			// 10 with no amount passes this test. Without offsets, only the amount matters.
			if (Container.UseOffset)
			{
				if (LimitExpression == null && OffsetExpression == null)
				{
					problems.AddError(
                        ProblemDescriptions.CE6520__LIMITTEXT_AND_OFFSETTEXT_ARE_NOT_SPECIFIED(
                            StringUtil.UpperCaseFirst(LIMIT_TEXT),
                            OFFSET_TEXT.ToLowerInvariant(),
                            LIMIT_TEXT.ToLowerInvariant(),
                            OFFSET_TEXT.ToLowerInvariant()
                        )
                    ).At(this);
				}
			}
			else
			{
				if (LimitExpression == null)
				{
					problems.AddError(ProblemDescriptions.CE6098__NO_LIMITTEXT_SPECIFIED(LIMIT_TEXT.ToLowerInvariant()))
						.At(this);
				}
			}
            // Each expression that is present is then validated on its own under its user-facing
            // label, separately from the missing-value errors above.
            LimitExpression?.Check(this, problems, LIMIT_TEXT);
            OffsetExpression?.Check(this, problems, OFFSET_TEXT);
		}

		public override void CollectRangeControls(IGroup grp, Pointer<Range> rangePtr, bool editable)
		{
			// The base adds the All/First/Custom radio buttons first, so the expression editors
			// appear after them.
			base.CollectRangeControls(grp, rangePtr, editable);
			if (Container.UseOffset)
			{
				// The getter and setter lambdas go through the properties, so edits are
				// undo-tracked. The context is passed as a factory and is not built here.
				GroupBaseUtil.AddExpressionEditor(grp, OFFSET_TEXT,
					PointerUtil.New(() => OffsetExpression, val => OffsetExpression = val),
					GetMicroflowExpressionContext).Editable(editable);
			}
			GroupBaseUtil.AddExpressionEditor(grp, LIMIT_TEXT,
				PointerUtil.New(() => LimitExpression, val => LimitExpression = val),
				GetMicroflowExpressionContext).Editable(editable);
		}

		/// <summary>
		/// Concatenates the referred variables of both expressions without removing duplicates, so
		/// a name used in both appears twice. Returns an empty list when neither expression is set.
		/// </summary>
		public override IEnumerable<string> GetUsedVariables()
		{
			List<string> list = new List<string>();
            if (LimitExpression != null)
            {
                list.AddRange(LimitExpression.GetReferredVariables());
            }
            if (OffsetExpression != null)
            {
                list.AddRange(OffsetExpression.GetReferredVariables());
            }
            return list;
		}

		public override void RenameVariable(string oldName, string newName)
		{
            // RenameVariable returns an expression, which is stored back through the setter in
            // place of the old instance.
            if (LimitExpression != null)
                LimitExpression = LimitExpression.RenameVariable(oldName, newName);
            if (OffsetExpression != null)
                OffsetExpression = OffsetExpression.RenameVariable(oldName, newName);
		}

		public CustomRange(IRangeContainer container) : base(container)
		{
			_limitExpression = new UndoAware<MicroflowExpression>(this);
			_offsetExpression = new UndoAware<MicroflowExpression>(this);
			// Because the model expressions start as NoExpression owned by this range, their
			// getters do not return null.
			_limitExpressionModel = new UndoAware<Expression>(this, new NoExpression(this));
			_offsetExpressionModel = new UndoAware<Expression>(this, new NoExpression(this));
		}

		[ModelProperty("LimitExpression", RetentionType.Value,
			SdkName = "limitExpression", Optional = true)]
		public MicroflowExpression LimitExpression
		{
			get { return _limitExpression.Value; }
			set { _limitExpression.Value = value; }
		}

		[ModelProperty("OffsetExpression", RetentionType.Value,
			SdkName = "offsetExpression", Optional = true)]
		public MicroflowExpression OffsetExpression
		{
			get { return _offsetExpression.Value; }
			set { _offsetExpression.Value = value; }
		}

		[ModelProperty("LimitExpressionModel", RetentionType.Containment,
			SdkName = "limitExpressionModel")]
		public Expression LimitExpressionModel
		{
			get { return _limitExpressionModel.Value; }
			set
			{
			    // Null is rejected before storing, and the new expression is reparented to this
			    // range once it is stored.
			    if (value == null)
			        throw new ArgumentNullException("value");
				_limitExpressionModel.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("OffsetExpressionModel", RetentionType.Containment,
			SdkName = "offsetExpressionModel")]
		public Expression OffsetExpressionModel
		{
			get { return _offsetExpressionModel.Value; }
			set
			{
			    if (value == null)
			        throw new ArgumentNullException("value");
				_offsetExpressionModel.Value = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// The explicit interface form wraps the callback in UsagesInfo and delegates to the public
		/// overload, which reports each present expression under its own label.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
		    LimitExpression?.CollectUsages(this, usages, "Amount expression");
		    OffsetExpression?.CollectUsages(this, usages, "Offset expression");
		}
		public override string GetHelpPageName()
		{
			return "retrieve";
		}
	}
}
