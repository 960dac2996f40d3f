using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// Where the .js files of JavaScript actions live. Paths are relative to the project
	/// directory.
	/// </summary>
	public interface IJavaScriptActionFileInfo : IActionFileInfo
	{
		string GetActionDirectory(IModule module);

		string GetActionFile(IModule module, string name);
	}
}
