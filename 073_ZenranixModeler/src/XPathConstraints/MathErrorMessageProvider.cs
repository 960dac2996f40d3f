/*
 * Builds the error message for an operator applied to unsupported operand types, choosing the
 * wording from the operator name and the number of operand types.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    public class MathErrorMessageProvider<TExpr> : ICustomErrorMessageProvider<TExpr>
    {
        public LocalizableString GetInvalidSignatureMessage(string name, IList<TExpr> arguments, IList<DataType> argumentTypes)
        {
            switch (name)
            {
                // Only unary minus gets its own text; a two-operand '-' falls through to the
                // general two-operand message.
                case "-":
                    if (argumentTypes.Count == 1)
                    {
                        return Localizations.I18n("Invalid operand type {0}.\nOperator '{1}' can only be used with Integers, Longs, or Decimals.", argumentTypes[0], name);
                    }
                    break;

                case "+":
                    // For example, Integer + String gets the concatenation message, while Integer
                    // + Boolean falls through to the general one.
                    if (argumentTypes.Count == 2 && argumentTypes.Contains(DataType.String))
                    {
                        return Localizations.I18n("Invalid operand types {0} and {1}.\nOperator '{2}' can concatenate Integers, Longs, Decimals, and Strings.", argumentTypes[0], argumentTypes[1], name);
                    }

                    break;

                default:
                    break;

            }

            if (argumentTypes.Count == 2)
            {
                return Localizations.I18n("Invalid operand types {0} and {1}.\nOperator '{2}' can calculate Integers, Longs, or Decimals.", argumentTypes[0], argumentTypes[1], name);
            }

            // Reached with zero operands, with one operand for any operator but '-', or with three
            // or more operands.
            return Localizations.I18n("Insufficient amount of operands for operator '{0}', expected two operands.", name);
            
        }
    }
}
