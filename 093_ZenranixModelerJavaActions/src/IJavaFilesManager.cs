using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// The code files manager of the Java files (actions and proxies).
	/// </summary>
	public interface IJavaFilesManager : ICodeFilesManager
	{
	}
}
