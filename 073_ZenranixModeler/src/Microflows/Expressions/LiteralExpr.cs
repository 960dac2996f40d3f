/*
 * Represents a constant in an expression tree, holding a bool, long, double, string or null. It
 * maps that value to the matching data type and back to expression text. It has no children or
 * identifiers, so post-processing and identifier collection do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class LiteralExpr : Expr
	{
		private static readonly Type[] ALLOWED_TYPES = { typeof(bool), typeof(long), typeof(double), typeof(string) };

		internal LiteralExpr(object value)
		{
			// Null is accepted and stands for empty; any other value type fails validation.
			if (value != null)
			{
				Validate.Argument(ALLOWED_TYPES.Contains(value.GetType()), string.Format("type '{0}' of value is not supported", value.GetType()));
			}
			Value = value;
		}

		[PublicAPI]
		public object Value { get; }

		public override IEnumerable<Expr> GetChildren()
		{
			yield break;
		}

		internal override void Postprocess(IMicroflowExpressionContext context)
		{
			// nothing to do
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			// no identifiers
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
		{
			if (Value == null)
			{
				return DataType.Empty;
			}
			if (Value is bool)
			{
				return DataType.Boolean;
			}
			if (Value is long)
			{
				return DataType.Integer;
			}
			if (Value is double)
			{
				return DataType.Decimal;
			}
			if (Value is string)
			{
				return DataType.String;
			}
			// Only reachable if Value holds a type the constructor would have rejected.
			throw new InvalidOperationException();
		}

		public override string ToString()
		{
			if (Value == null)
			{
				return "empty";
			}
			if (Value is string)
			{
				// Single quotes are doubled, so it's is printed as 'it''s'.
				return "'" + ((string)Value).Replace("'", "''") + "'";
			}
			return Value.ToLowerString();
		}
	}
}
