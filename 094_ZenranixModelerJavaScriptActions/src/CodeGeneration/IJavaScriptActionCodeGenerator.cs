/*
 * Extends the JavaScript action code generator with code built from content for an editor.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaScriptActions.CodeGeneration
{
	public interface IJavaScriptActionCodeGenerator : IActionCodeGenerator<IJavaScriptAction>
	{
		string GetActionCodeForEditor(IProject project, IJavaScriptAction action, string content);
	}
}
