/*
 * Declares one factory method that builds a JavaScript action call action for an activity and
 * action.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	public interface IJavaScriptActionCallActionCreator
	{
		JavaScriptActionCallAction CreateAction(ActionActivity container, JavaScriptAction javaScriptAction);
	}
}
