/*
 * Builds a MicroflowCallAction inside a container for a given Microflow.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IMicroflowCallActionCreator
	{
		MicroflowCallAction CreateAction(ActionActivity container, Microflow microflow);
	}
}
