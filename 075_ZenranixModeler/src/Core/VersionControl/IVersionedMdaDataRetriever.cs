/*
 * Retrieves versioned MDA data or deploy data from a project file path and its directory, each
 * wrapped in a Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl;

public interface IVersionedMdaDataRetriever
{
    Result<VersionedMdaData> RetrieveMdaInformation(string projectFilePath, string projectDirectory);

    Result<VersionedMdaData> RetrieveDeployInformation(string projectFilePath, string projectDirectory);
}
