/*
 * Renders an EDM model as indented OData CSDL XML in UTF-8 without a byte order mark and returns
 * it as a string. The metadata overload builds the model first and then serializes it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Validation;

namespace Zenranix.Modeler.Integration
{
    internal class ODataV4MetadataSerializer
    {
        public static string Serialize(PublishedODataServiceMetadata metadata)
        {
            return Serialize(PublishedODataServiceEdmModel.CreateEdmModel(metadata));
        }

        public static string Serialize(EdmModel edmModel)
        {
            UTF8Encoding utf8NoBomEncoding = new UTF8Encoding(false);
            var memoryStream = new MemoryStream();

            bool success;

            // The buffer is read only after the using block, once the writer has been disposed and
            // its output flushed into the stream.
            using (var xmlWriter = XmlWriter.Create(new StreamWriter(memoryStream, utf8NoBomEncoding), xmlWriterSettings))
            {
                success = CsdlWriter.TryWriteCsdl(edmModel, xmlWriter, CsdlTarget.OData, out IEnumerable<EdmError> errors);
            }

            // When CsdlWriter reports failure, its errors are not used and an empty string is
            // returned.
            if (!success)
            {
                return "";
            }

            return utf8NoBomEncoding.GetString(memoryStream.ToArray());
        }

        private static readonly XmlWriterSettings xmlWriterSettings = new XmlWriterSettings { Indent = true };
    }
}
