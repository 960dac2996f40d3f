/*
 * Generic expression contract: Check takes a context and an error collection and returns the
 * resulting DataType, with the context contravariant.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Expressions
{
	public interface IExpr<in TContext>
	{
		DataType Check(TContext context, ErrorCollection errors);
	} 
}
