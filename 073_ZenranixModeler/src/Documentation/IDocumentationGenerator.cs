#nullable disable

namespace Zenranix.Modeler.Documentation
{
	public interface IDocumentationGenerator
	{
		/// <summary>
		/// Exports the given project to the file at filePath.
		/// </summary>
		void Export(Zenranix.Modeler.Core.IProject project, string filePath);
	}
}
