namespace Zenranix.Modeler.Documentation
{
	/// <summary>
	/// Interface for a documentation exporter which has a specific format.
	/// </summary>
	public interface IDocumentationExporter
	{

		/// <summary>
		/// Exports the specified project.
		/// </summary>
		/// <param name="project">The project to be exported</param>
		/// <param name="filePath">The path of the file to save the documentation to.</param>
		void Export(Core.IProject project, string filePath);
	}
}
