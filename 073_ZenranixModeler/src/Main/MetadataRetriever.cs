/*
 * Reads a project file's metadata through the database manager and returns it as a Result. Storage
 * exceptions become failures with a user-facing message and the exception attached. Exceptions
 * that are not storage exceptions reach the caller.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	[Service]
	internal class MetadataRetriever : IMetadataRetriever
	{
		private IDatabaseManager databaseManager;

		public MetadataRetriever(IDatabaseManager databaseManager)
		{
			this.databaseManager = databaseManager;
		}

		public Result<Metadata> RetrieveMetadata(string projectFilePath)
		{
			try
			{
				return Result.Success(this.databaseManager.RetrieveMetadata(projectFilePath));
			}
			catch(StorageException ex)
			{
				Result<Metadata> result;
				// A format error means the file is not a project file, and a metadata error means
				// the _MetaData table is missing or malformed. Any other StorageException gets a
				// generic message naming the path.
				switch(ex)
				{
					case StorageFormatException sfe:
						result = Result.Failure<Metadata>("Unable to open '{0}'. It does not appear to be a Zenranix Studio Pro project file.", projectFilePath);
						break;
					case StorageMetadataException sme:
						result = Result.Failure<Metadata>("The file you're trying to open does not look like a Zenranix Studio Pro project file. It lacks the essential table _MetaData or the table is of the wrong format.");
						break;
					default:
						result = Result.Failure<Metadata>("An error occurred while trying to open '{0}'.", projectFilePath).WithException(ex);
						break;
				}
				return result.WithException(ex);
			}
		}
	}
}
