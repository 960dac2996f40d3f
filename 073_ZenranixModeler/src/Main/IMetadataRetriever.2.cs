/*
 * Reads Metadata for a project file path and returns it inside a Result.
 */
namespace Zenranix.Modeler.Main
{
	using Utility;
	using Storage;

	public interface IMetadataRetriever
	{
		Result<Metadata> RetrieveMetadata(string projectFilePath);
	}
}
