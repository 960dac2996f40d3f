using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	/// <summary>
	/// Keeps the parameter mappings of JavaScript action calls in line with the action's parameters.
	/// </summary>
	public interface IJavaScriptActionParameterMappingUpdater : ICodeActionParameterMappingUpdater<JavaScriptAction, JavaScriptActionParameter, JavaScriptActionParameterMapping>
	{
	}
}
