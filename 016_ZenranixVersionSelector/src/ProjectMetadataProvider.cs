/*
 * Reads a project file's metadata by delegating directly to the injected database manager, with no
 * caching or error handling of its own.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class ProjectMetadataProvider : IProjectMetadataProvider
	{
		private readonly IDatabaseManager databaseManager;

		public ProjectMetadataProvider(IDatabaseManager databaseManager)
		{
			this.databaseManager = databaseManager;
		}

		public Metadata GetMetadata(string filePath)
		{
			return databaseManager.RetrieveMetadata(filePath);
		}
	}
}
