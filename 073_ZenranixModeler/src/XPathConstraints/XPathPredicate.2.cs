/*
 * Wraps the expression inside a predicate's brackets and forwards postprocessing, identifier
 * collection and checking to it. Check requires the result to be usable as Boolean and reports the
 * error on the expression's range, not the predicate's.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	/// <summary>
	/// Represents an expression between [ ] in an xpath expression.
	/// </summary>
	public class XPathPredicate
	{
		private readonly Expr expr;
		private TextRange range;

		/// <summary>
		/// Initializes a new instance of <see cref="XPathPredicate"/>.
		/// </summary>
		/// <param name="expr"></param>
		internal XPathPredicate(Expr expr)
		{
			this.expr = expr;
		}

		public Expr Expr
		{
			get { return this.expr; }
		}

		internal TextRange Range
		{
			get { return this.range; }
			set { this.range = value; }
		}

		internal void Postprocess(IXPathConstraintContext context)
		{
			this.expr.Postprocess(context);
		}

		internal void CollectIdentifiers(List<Identifier> identifiers)
		{
			this.expr.CollectIdentifiers(identifiers);
		}

		internal void Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			var type = this.expr.Check(context, errors);
			if (!type.CanBeUsedAs(context, DataType.Boolean))
			{
				errors.AddError(ProblemDescriptions.CE6727__EXPRESSION_MUST_BE_OF_TYPE(DataType.Boolean.ToString()), this.expr.Range);
			}
		}

		/// <summary>
		/// Applies the action to the wrapped expression itself before passing it to that
		/// expression's descendants through Expr.ForEachExpr.
		/// </summary>
		internal void ForEachExpr(Action<Expr> action)
		{
			action(expr);
			expr.ForEachExpr(action);
		}
	}
}
