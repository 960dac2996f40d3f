using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// The code files manager of the JavaScript actions' .js files.
	/// </summary>
	public interface IJavaScriptFilesManager : ICodeFilesManager
	{
	}
}
