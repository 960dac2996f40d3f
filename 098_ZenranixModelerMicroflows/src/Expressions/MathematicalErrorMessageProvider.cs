/*
 * Builds the localized message shown when an arithmetic operator gets unsupported argument types.
 * The operator name and argument count choose one of three texts.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class MathematicalErrorMessageProvider : ICustomErrorMessageProvider<Expr>
	{
		public LocalizableString GetInvalidSignatureMessage(string name, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			switch (name)
			{
				// Only unary minus is matched here; a two-argument '-' falls through to the
				// default message.
				case "-" when arguments.Count == 1:
					return Localizations.I18n("Invalid argument type {0}.\nOperator '-' expects a numeric argument.", argumentTypes[0]);
				// This branch and the default read argumentTypes[1], so they expect two arguments.
				case "+":
					return Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '+' can add numbers and strings.", argumentTypes[0], argumentTypes[1]);
				default:
					return Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' expects numeric arguments.", argumentTypes[0], argumentTypes[1], name);
			}
		}
	}
}
