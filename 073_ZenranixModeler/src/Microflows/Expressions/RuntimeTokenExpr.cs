/*
 * Represents a runtime token in an expression. Checking asks the runtime token parser for its type
 * and records an error when the token is unknown. Printing turns the token back into expression
 * text.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class RuntimeTokenExpr : Expr
	{
		internal RuntimeTokenExpr(string runtimeToken)
		{
			RuntimeToken = runtimeToken;
		}

		[PublicAPI]
		public string RuntimeToken { get; }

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
			DataType dataType;
			// On failure the error is recorded, but the out value from the parser is still
			// returned.
			if (!RuntimeTokens.ParseMicroflowTokenExpression(RuntimeToken, out dataType))
			{
				errors.LegacyAddError(string.Format("Unknown token '{0}'.", this), Range);
			}
			return dataType;
		}

		public override string ToString()
		{
			return RuntimeTokens.ToTokenExpression(RuntimeToken);
		}
	}
}
