namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;
	using Newtonsoft.Json;

	/// <summary>
	/// Metadata writer.
	/// </summary>
	[RegisterAll]
	public interface IMetadataWriter
	{
		/// <summary>
		/// Writes the metadata into Json object.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="writer">The writer.</param>
		void WriteMetadataProperties(IProject project, JsonWriter writer);
	}
}
