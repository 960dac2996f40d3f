/*
 * Function definition that never accepts a call: its Check ignores the arguments, always reports
 * that 'reversed' belongs only in an association step's predicate, and returns Boolean so
 * surrounding type checks can go on.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class ReversedFunction : FunctionDefinitionBase<Expr>
    {
        public ReversedFunction(string name) : base(name)
        {
        }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            errors.LegacyAddError("Function 'reversed' can only be used in the predicate of an association step.", range);
            return DataType.Boolean;
        }
    }
}
