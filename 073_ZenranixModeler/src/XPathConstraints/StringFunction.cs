/*
 * Type-checks a two-argument function whose first argument must be a String path and whose second
 * must be a String literal or variable; the result is Boolean whether or not errors were reported.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class StringFunction : FunctionDefinitionBase<Expr>
    {
        public StringFunction(string name) : base(name)
        {
        }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            // Both arguments are checked independently, so f('a', Name) reports both the
            // first-argument and the second-argument error.
            if (arguments.Count == 2)
            {
                if (arguments[0] is LocationPath)
                {
                    if (argumentTypes[0].Kind != DataTypeKind.String)
                    {
                        errors.LegacyAddError("Expression must be of type String.", arguments[0].Range);
                    }
                }
                else
                {
                    errors.LegacyAddError(Localizations.I18n("The first argument of function '{0}' should be a path.", Name), arguments[0].Range);
                }

                // A String-typed path in second position is still rejected, since only literal and
                // variable expressions pass the form test.
                if (!(arguments[1] is LiteralExpr || arguments[1] is VariableExpr) || argumentTypes[1].Kind != DataTypeKind.String)
                {
                    errors.LegacyAddError(Localizations.I18n("The second argument of function '{0}' should be a string literal or variable.", Name), arguments[1].Range);
                }
            }
            else
            {
                errors.LegacyAddError(Localizations.I18n("Function '{0}' takes exactly 2 arguments.", Name), range);
            }

            return DataType.Boolean;
        }
    }
}
