/*
 * Parses OData metadata text into ODataMetadata, using the given metadata references.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.DataBroker.Utils
{
    public interface IDataBrokerODataMetadataReader
    {
        ODataMetadata Read(string content, IList<MetadataReference> metadataReferences);
    }
}
