using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaScriptActions
{
	/// <summary>
	/// Where the .js files of JavaScript actions live.
	/// </summary>
	public interface IJavaScriptActionFileInfo : IActionFileInfo
	{
	}
}
