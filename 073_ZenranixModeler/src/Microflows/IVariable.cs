/*
 * A named, typed variable, plus whether changes to it are allowed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Microflows
{
	public interface IVariable
	{
		string Name { get; }

		DataType DataType { get; }

		bool AllowChanges { get; }
	}
}
