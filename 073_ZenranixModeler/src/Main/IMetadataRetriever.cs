/*
 * Reads project metadata from a file path and returns a Result that can carry a failure.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Main
{
    public interface IMetadataRetriever
    {
        Result<Metadata> RetrieveMetadata(string projectFilePath);
    }
} 
