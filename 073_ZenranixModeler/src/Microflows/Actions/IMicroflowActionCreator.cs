/*
 * CanCreate checks an object against a microflow; CreateAction builds the action inside a given
 * ActionActivity.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[RegisterAll]
	public interface IMicroflowActionCreator
	{
		bool CanCreate(MicroflowBase microflowBase, object obj);
		MicroflowAction CreateAction(ActionActivity container, object obj);
	}
}
