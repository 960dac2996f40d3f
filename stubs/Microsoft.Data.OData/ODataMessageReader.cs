// Stand-in for Microsoft.Data.OData (OData V1-V3): reads a $metadata document from a response
// message, with the settings the callers set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;

namespace Microsoft.Data.OData
{
    public interface IODataResponseMessage
    {
        IEnumerable<KeyValuePair<string, string>> Headers { get; }

        int StatusCode { get; set; }

        string GetHeader(string headerName);

        void SetHeader(string headerName, string headerValue);

        Stream GetStream();
    }

    public sealed class ODataMessageQuotas
    {
        public int MaxPartsPerBatch { get; set; } = 100;

        public int MaxOperationsPerChangeset { get; set; } = 1000;

        public int MaxNestingDepth { get; set; } = 100;

        public int MaxEntityPropertyMappingsPerType { get; set; } = 100;

        public long MaxReceivedMessageSize { get; set; } = 1024 * 1024;
    }

    public sealed class ODataMessageReaderSettings
    {
        public ODataMessageQuotas MessageQuotas { get; set; } = new ODataMessageQuotas();
    }

    public class ODataException : InvalidOperationException
    {
        public ODataException(string message) : base(message)
        {
        }
    }

    public sealed class ODataMessageReader : IDisposable
    {
        private readonly IODataResponseMessage responseMessage;
        private readonly ODataMessageReaderSettings settings;

        public ODataMessageReader(IODataResponseMessage responseMessage, ODataMessageReaderSettings settings)
        {
            this.responseMessage = responseMessage ?? throw new ArgumentNullException(nameof(responseMessage));
            this.settings = settings ?? new ODataMessageReaderSettings();
        }

        /// <summary>
        /// Reads the message body as a metadata document; throws an ODataException naming every
        /// problem when it is not a valid one, or when it is larger than the quota allows.
        /// </summary>
        public IEdmModel ReadMetadataDocument()
        {
            var stream = responseMessage.GetStream();
            if (stream.CanSeek && stream.Length - stream.Position > settings.MessageQuotas.MaxReceivedMessageSize)
            {
                throw new ODataException("The metadata document is larger than the maximum message size of " + settings.MessageQuotas.MaxReceivedMessageSize + " bytes.");
            }

            using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, CloseInput = false }))
            {
                if (!EdmxReader.TryParse(xmlReader, out var model, out var errors))
                {
                    throw new ODataException(string.Join(Environment.NewLine, errors.Select(e => e.ErrorMessage)));
                }
                return model;
            }
        }

        public void Dispose()
        {
        }
    }
}
