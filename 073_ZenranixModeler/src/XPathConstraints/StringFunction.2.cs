/*
 * Checks a two-argument string-matching function: the first argument must be a location path of
 * type String and the second a String literal or variable; every outcome, valid or not, returns
 * Boolean.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class StringFunction : FunctionDefinitionBase<Expr>
	{
		public StringFunction(string name)
			: base(name)
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			// With the wrong count no argument is inspected, so only the arity error appears.
			if (arguments.Count == 2)
			{
				if(arguments[0] is LocationPath)
				{
					if (argumentTypes[0].Kind != DataTypeKind.String)
					{
						errors.LegacyAddError("Expression must be of type String.", arguments[0].Range);
					}
				}
				else
				{
					errors.LegacyAddError("The first argument of function '" + this.Name + "' should be a path.", arguments[0].Range);
				}

				// Both the form and the String type must hold; e.g. a second argument that is a
				// variable of type Integer, or any path, reports the second-argument error.
				bool isAValidString = arguments[1] is LiteralExpr || arguments[1] is VariableExpr;
				bool isAString = argumentTypes[1].Kind == DataTypeKind.String;
				
				if(!(isAValidString && isAString))
				{
					errors.LegacyAddError("The second argument of function '" + this.Name + "' should be a string literal or variable.", arguments[1].Range);
				}
			}
			else
			{
				errors.LegacyAddError("Function '" + this.Name + "' takes exactly 2 arguments.", range);
			}

			return DataType.Boolean;
		}
	}
}
