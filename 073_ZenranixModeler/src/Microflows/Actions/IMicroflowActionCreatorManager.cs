/*
 * Same two operations as a single creator, but with the object as the first argument in each.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IMicroflowActionCreatorManager
	{
		bool CanCreateAction(object obj, MicroflowBase microflowBase);
		MicroflowAction CreateAction(object obj, ActionActivity container);
	}
}
