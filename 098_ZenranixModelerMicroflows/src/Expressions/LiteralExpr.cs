/*
 * Represents a constant in a microflow expression: a boolean, long, double, decimal or string
 * value, or null for empty. The constructor rejects any other runtime type. Check maps the stored
 * value to its expression data type, and ToString writes it back as expression text. A literal has
 * no children or identifiers, so postprocessing and identifier collection do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class LiteralExpr : Expr
	{
		internal LiteralExpr(object value)
		{
			// Null skips the type check and stands for the empty literal; an int such as 5 fails
			// the check because only long is listed for whole numbers.
			if (value != null)
			{
				Validate.Argument(ALLOWED_TYPES.Contains(value.GetType()), $"type '{value.GetType()}' of value is not supported");
			}

			this.Value = value;
		}

		[PublicAPI]
		public object Value { get; }

		static readonly Type[] ALLOWED_TYPES = { typeof(bool), typeof(long), typeof(double), typeof(decimal), typeof(string) };

		public override IEnumerable<Expr> GetChildren() { yield break; }

		internal override void Postprocess(IMicroflowExpressionContext context) {}

		internal override void CollectIdentifiers(List<Identifier> identifiers) {}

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

			// Both floating representations check as Decimal, not Float.
			if (Value is double or decimal)
			{
				return DataType.Decimal;
			}

			if (Value is string)
			{
				return DataType.String;
			}

			// Reached only if Value is outside the allowed types, which the constructor prevents.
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
				// Quotes are escaped by doubling, so it's becomes 'it''s'.
				return "'" + ((string) Value).Replace("'", "''") + "'";
			}

			if (Value is decimal d)
			{
				// Formats with the invariant culture, so the decimal separator is always '.'.
				return ObjectUtil.ToLowerString(d.ToString(NumberFormatInfo.InvariantInfo));
			}

			return ObjectUtil.ToLowerString(Value);
		}
	}
}
