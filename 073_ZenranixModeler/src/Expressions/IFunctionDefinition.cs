/*
 * Named function whose Check receives the context, error collection, source text range, parsed
 * arguments and their types, and returns the resulting DataType.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Expressions
{
	public interface IFunctionDefinition<TExpr>
	{
		string Name { get; }
		DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<TExpr> arguments, IList<DataType> argumentTypes);
	}
}
