/*
 * Records each schema document the XML reader loads into an XmlSchemaMap of location to text,
 * while still passing the document on to the reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Cache;
using System.Text;
using System.Xml;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    internal class BuildSchemaMapXmlResolver : XmlUrlResolver
    {
        private readonly Dictionary<Uri, string> absoluteToRelative = new Dictionary<Uri, string>();
        private readonly XmlSchemaMap schemaMap = new XmlSchemaMap();

        public XmlSchemaMap SchemaMap
        {
            get
            {
                return schemaMap;
            }
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            using (var stream = (Stream)base.GetEntity(absoluteUri, role, ofObjectToReturn))
            {
                string contents = new StreamReader(stream).ReadToEnd();
                // The first document loaded is the root and goes under the empty key. Later ones
                // are keyed by the relative URI that ResolveUri stored for them, so ResolveUri
                // must have run for their URI first.
                schemaMap.Add(schemaMap.Any() ? absoluteToRelative[absoluteUri] : "", contents);
                // The using block disposes the original stream, so a fresh UTF-8 stream of the
                // text already read is returned.
                return new MemoryStream(Encoding.UTF8.GetBytes(contents));
            }
        }

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            Uri absoluteUri = base.ResolveUri(baseUri, relativeUri);
            absoluteToRelative[absoluteUri] = relativeUri;
            return absoluteUri;
        }
    }
}
