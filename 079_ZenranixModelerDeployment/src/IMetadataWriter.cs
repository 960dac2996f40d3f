/*
 * Contract for writing a project's metadata properties to a Newtonsoft JSON writer.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
    [RegisterAll]
    public interface IMetadataWriter
    {
        void WriteMetadataProperties(IProject project, JsonWriter writer);
    }
}
