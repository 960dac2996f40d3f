using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	public interface IJavaScriptFilesProvider : ICodeFilesProvider<JavaScriptFile>
	{
		/// <summary>
		/// Writes the script file for the action.
		/// </summary>
		void WriteFile(IJavaScriptAction action);

		/// <summary>
		/// The action's code for its editor, made from the given content with the user's code in it
		/// kept.
		/// </summary>
		string GetActionCodeRetainingManualCode(IJavaScriptAction action, string content);
	}
}
