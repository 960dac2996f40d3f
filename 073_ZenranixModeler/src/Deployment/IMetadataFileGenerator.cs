namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Common;
	using Zenranix.Modeler.Core;

	/// <summary>
	/// The project must not be null, as the NotNull attribute states.
	/// </summary>
	public interface IMetadataFileGenerator
	{
		/// <summary>
		/// Generates the metadata file for current project.
		/// </summary>
		/// <param name="project">The project.</param>
		void GenerateMetadataFile([NotNull] IProject project);
	}
}
