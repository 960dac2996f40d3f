using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	/// <summary>
	/// Where the Java source files of Java actions live (see JavaActionFileInfo). Paths are
	/// relative to the project directory.
	/// </summary>
	public interface IJavaActionFileInfo : IActionFileInfo
	{
		string GetModuleActionDirectory(IModule module);

		string GetActionDirectory(IModule module);

		string GetActionFile(IModule module, string name);
	}
}
