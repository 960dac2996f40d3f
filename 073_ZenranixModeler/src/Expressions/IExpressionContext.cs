/*
 * Expression context that adds a table of function definitions, keyed by string name, to
 * IHasContext.
 */
namespace Zenranix.Modeler.Expressions
{
	using System.Collections.Generic;
	using Modeler.Projects;

	public interface IExpressionContext<TExpr> : IHasContext
	{
		IDictionary<string, IFunctionDefinition<TExpr>> Functions { get; }
	}
}
