/*
 * Builds the error text shown when an arithmetic operator gets argument types it does not accept.
 * Unary minus and '+' get their own wording.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class MathematicalErrorMessageProvider : ICustomErrorMessageProvider<Expr>
	{
		public Internationalization.LocalizableString GetInvalidSignatureMessage(string name, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			if (name == "-" && arguments.Count == 1)
			{
				return string.Format("Invalid argument type {0}.{1}Operator '-' expects a numeric argument.",
					argumentTypes[0], Environment.NewLine);
			}
			// This branch and the fallback both read two argument types, so they expect a call
			// with at least two arguments.
			if (name == "+")
			{
				return string.Format("Invalid argument types {0} and {1}.{2}Operator '+' can add numbers and strings.",
					argumentTypes[0], argumentTypes[1], Environment.NewLine);
			}
			return string.Format("Invalid argument types {0} and {1}.{2}Operator '{3}' expects numeric arguments.",
				argumentTypes[0], argumentTypes[1], Environment.NewLine, name);
		}
	}
}
