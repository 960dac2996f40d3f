using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Lists and writes the Java files of one project.
	/// </summary>
	public interface IJavaFilesProvider : ICodeFilesProvider<JavaFile>
	{
	}
}
