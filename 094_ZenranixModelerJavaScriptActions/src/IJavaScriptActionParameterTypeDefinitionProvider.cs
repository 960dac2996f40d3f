using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// Provides parameter type definitions of JavaScript actions; all of them are handed to
	/// the JavaScript action parameter type manager.
	/// </summary>
	[RegisterAll]
	public interface IJavaScriptActionParameterTypeDefinitionProvider : IParameterTypeDefinitionProvider
	{
	}
}
