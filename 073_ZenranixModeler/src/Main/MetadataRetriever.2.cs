/*
 * Opens a project file through Database.Do and reads its metadata, turning storage exceptions into
 * failure results. A format error and a metadata-table error each get a specific message. Any
 * other StorageException gets a generic message with the exception attached. Exceptions that do
 * not derive from StorageException are not caught here.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [Service]
    class MetadataRetriever : IMetadataRetriever
    {
        public Result<Metadata> RetrieveMetadata(string projectFilePath)
        {
            Metadata? metadata = null;

            try
            {
                Database.Do(projectFilePath, false, db => metadata = db.RetrieveMetadata());
            }
            catch (StorageException e)
            {
                if (e is StorageFormatException)
                    return Result.Failure<Metadata>("Unable to open '" + projectFilePath + "'. It does not appear to be a Zenranix Studio Pro project file.");
                if (e is StorageMetadataException)
                    return Result.Failure<Metadata>("The file you're trying to open does not look like a Zenranix Studio Pro project file. It lacks the essential table _MetaData or the table is of the wrong format.");
                return Result.Failure<Metadata>("An error occurred while trying to open '" + projectFilePath + "'.").WithException(e);
            }

            return Result.Success(metadata!);
        }
    }
}
