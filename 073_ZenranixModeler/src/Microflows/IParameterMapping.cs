/*
 * Maps a callable parameter, by identifier, to a settable microflow expression argument.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface IParameterMapping : IDocumentObject
	{
		IIdentifier<CallableDocument.ICallableDocumentParameter> ParameterId { get; }
		Expressions.MicroflowExpression Argument { get; set; }
	}
}
