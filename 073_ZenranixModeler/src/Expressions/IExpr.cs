/*
 * Generic expression-checking contracts. An expression checks itself against a context type, adds
 * any problems to an ErrorCollection and returns its DataType. Contexts expose named function
 * definitions, which check their arguments in the same way.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Expressions
{
    public interface IExpr<in TContext> : IParsedNode
    {
        DataType Check(TContext context, ErrorCollection errors);
    }

    public interface IExpressionContext<TExpr> : IHasContext
    {
        IDictionary<string, IFunctionDefinition<TExpr>> Functions { get; }
    }

    public interface IFunctionDefinition<TExpr>
    {
        string Name { get; }

        DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<TExpr> arguments, IList<DataType> argumentTypes);
    }

    public interface ICustomErrorMessageProvider<TExpr>
    {
        /// <summary>
        /// Builds the localizable invalid-signature message from the function name, its arguments
        /// and their types.
        /// </summary>
        LocalizableString GetInvalidSignatureMessage(string name, IList<TExpr> arguments, IList<DataType> argumentTypes);
    }
}
