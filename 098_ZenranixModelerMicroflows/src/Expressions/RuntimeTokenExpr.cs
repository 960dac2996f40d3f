/*
 * Represents a runtime token inside an expression. Check asks RuntimeTokens to parse the token and
 * report its data type. ToString asks RuntimeTokens to render the token in expression syntax. A
 * token has no children or identifiers.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class RuntimeTokenExpr : Expr
	{
		internal RuntimeTokenExpr(string runtimeToken)
		{
			this.RuntimeToken = runtimeToken;
		}

		[PublicAPI]
		public string RuntimeToken { get; }

		public override IEnumerable<Expr> GetChildren() { yield break; }

		internal override void Postprocess(IMicroflowExpressionContext context) {}

		internal override void CollectIdentifiers(List<Identifier> identifiers) {}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
		{
			DataType dataType;
			// On a failed parse an error is recorded, but the type written to the out parameter is
			// still returned, not Unknown.
			if (RuntimeTokens.ParseMicroflowTokenExpression(this.RuntimeToken, out dataType) == false)
			{
				// The message formats this, so it shows the token through ToString.
				errors.LegacyAddError(Localizations.I18n("Unknown token '{0}'.", this), this.Range);
			}
			return dataType;
		}

		public override string ToString()
		{
			return RuntimeTokens.ToTokenExpression(this.RuntimeToken);
		}
	}
}
