using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class ProjectMetadataProvider : IProjectMetadataProvider
	{
		public Metadata GetMetadata(string filePath)
		{
			Metadata metadata = null;
			// Opened with false as the second argument; metadata stays null if the callback never
			// runs.
			Database.Do(filePath, false, db => metadata = db.RetrieveMetadata());
			return metadata;
		}
	}
}
