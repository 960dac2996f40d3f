/*
 * Cleans up the conflict cache directory for a working directory, returning an empty success or a
 * VersionControlError on failure.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using IFileSystem = Zenranix.Modeler.Utility.IFileSystem;

namespace Zenranix.Modeler.VersionControl.Git
{
    public interface IConflictCacheDirectoryService
    {
        Result<Nothing, VersionControlError> CleanUp(string workingDirectory);
    }
}
