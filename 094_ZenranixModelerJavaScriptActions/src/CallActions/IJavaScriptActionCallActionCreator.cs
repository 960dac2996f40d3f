/*
 * Declares the creator contract for call actions that target a JavaScript action, narrowing the
 * shared code-action creator interface to these two types.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	public interface IJavaScriptActionCallActionCreator : ICodeActionCallActionCreator<JavaScriptAction, JavaScriptActionCallAction>
	{
	}
}
