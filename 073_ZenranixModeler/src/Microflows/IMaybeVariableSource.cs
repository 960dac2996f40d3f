/*
 * Object whose Variable definition may be null, as CanBeNull marks.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface IMaybeVariableSource
	{
		[CanBeNull]
		VariableDefinition Variable { get; }
	}
}
