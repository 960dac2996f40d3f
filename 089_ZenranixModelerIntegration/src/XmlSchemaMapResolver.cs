/*
 * Resolves schema references against an in-memory schema map instead of the network or the file
 * system. ResolveUri hands out a generated urn for each relative reference and remembers it.
 * GetEntity maps that urn back to the relative name and serves the stored schema text as a UTF-8
 * stream.
 */
using System.Net;
using System.Text;
using System.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class XmlSchemaMapResolver : XmlResolver
    {
        private readonly MxXmlSchemaMap schemaMap;
        private readonly Dictionary<string, string> absoluteUriMap;

        public XmlSchemaMapResolver(MxXmlSchemaMap schemaMap)
        {
            this.schemaMap = schemaMap;
            absoluteUriMap = [];
        }

        public override ICredentials Credentials { set { } }

        public override object? GetEntity(Uri absoluteUri, string? role, Type? ofObjectToReturn)
        {
            // A URI that ResolveUri did not issue, or a name absent from the schema map, resolves
            // to null.
            if (!absoluteUriMap.ContainsValue(absoluteUri.ToString()))
            {
                return null;
            }

            var uriFileName = absoluteUriMap.First(pair => pair.Value == absoluteUri.ToString()).Key;
            if (!schemaMap.ContainsLocation(uriFileName))
            {
                return null;
            }

            var content = schemaMap.GetContents(uriFileName);
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        /// <summary>
        /// The map is keyed by the relative string alone, and baseUri is not used.
        /// </summary>
        public override Uri? ResolveUri(Uri? baseUri, string? relativeUri) => new Uri(absoluteUriMap.GetOrCreate(relativeUri, GenerateAbsoluteUri));

        private static string GenerateAbsoluteUri() => $"urn:{Guid.NewGuid()}";
    }
}
