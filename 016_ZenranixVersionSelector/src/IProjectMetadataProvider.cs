/*
 * Contract for reading Modeler.Storage project metadata from a file path.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.VersionSelector
{
    internal interface IProjectMetadataProvider
    {
        Metadata GetMetadata(string filePath);
    }
}
