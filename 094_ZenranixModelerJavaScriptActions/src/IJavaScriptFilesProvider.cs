using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	public interface IJavaScriptFilesProvider : ICodeFilesProvider<JavaScriptFile>
	{
		/// <summary>
		/// Writes the script file for the action.
		/// </summary>
		void WriteFile(IJavaScriptAction action);
	}
}
