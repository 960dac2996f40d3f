/*
 * Reads a project file's metadata and turns storage failures into a Result carrying a message for
 * the user instead of throwing.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    public static class MetadataUtil
    {
        public static Result<Metadata> RetrieveMetadata(string projectFilePath)
        {
            Metadata metadata = null;

            // Only StorageException and its subtypes are caught; any other exception reaches the
            // caller.
            try
            {
                // The lambda assigns the captured local, so metadata stays null if Database.Do
                // returns without running it.
                Database.Do(projectFilePath, false, db => metadata = db.RetrieveMetadata());
            }
            catch (StorageException ex)
            {
                // The specific subtypes are tested before the generic case, and only that last
                // branch attaches the exception to the Result.
                if (ex is StorageFormatException)
                    return Result.Failure<Metadata>("Unable to open '" + projectFilePath + "'. It does not appear to be a Zenranix Studio Pro project file.");
                if (ex is StorageMetadataException)
                    return Result.Failure<Metadata>("The file you're trying to open does not look like a Zenranix Studio Pro project file. It lacks the essential table _MetaData or the table is of the wrong format.");
                return Result.Failure<Metadata>("An error occurred while trying to open '" + projectFilePath + "'.").WithException(ex);
            }

            return Result.Success(metadata);
        }
    }
}
