/*
 * Defines 'reversed' so that, whatever its arguments, it reports an error saying it belongs only
 * in an association-step predicate, and returns Boolean so the enclosing expression still
 * type-checks.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class ReversedFunction : FunctionDefinitionBase<Expr>
	{
		public ReversedFunction(string name)
			: base(name)
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			errors.LegacyAddError("Function 'reversed' can only be used in the predicate of an association step.", range);
			return DataType.Boolean;
		}
	}
}
