using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;
using ODataMessageQuotas = Microsoft.Data.OData.ODataMessageQuotas;
using ODataMessageReaderSettings = Microsoft.Data.OData.ODataMessageReaderSettings;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Reads protocol version 3 metadata documents through the Microsoft.Data.OData reader.
    /// </summary>
    public static class ODataMetadataReaderV3
    {
        /// <summary>
        /// OData message settings for reading OData
        /// </summary>
        // Remove message size restrictions, since we are parsing trusted content
        static readonly ODataMessageReaderSettings settings = new ODataMessageReaderSettings()
        {
            MessageQuotas = new ODataMessageQuotas()
            {
                MaxEntityPropertyMappingsPerType = int.MaxValue,
                MaxNestingDepth = int.MaxValue,
                MaxOperationsPerChangeset = int.MaxValue,
                MaxPartsPerBatch = int.MaxValue,
                MaxReceivedMessageSize = long.MaxValue,
            }
        };

        /// <summary>
        /// Reads Edmx metadata content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>The EDMX model.</returns>
        public static EdmxModelV3 Read(string content)
        {
            using (var message = new ODataMessage(content))
            using (var messageReader = new Microsoft.Data.OData.ODataMessageReader(message, settings))
            {
                // The model is built before the reader is disposed. The message owns the content
                // stream.
                return new EdmxModelV3(messageReader.ReadMetadataDocument());
            }
        }
    }
}
