/*
 * Collects every schema document the XML loader fetches into SchemaMap. ResolveUri records the
 * relative string that produced each absolute URI. GetEntity then reads the fetched text and
 * stores it with its target namespace under that relative string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration
{
	public class BuildSchemaMapXmlResolver : XmlUrlResolver
	{
		private readonly Dictionary<Uri, string> absoluteToRelative = new Dictionary<Uri, string>();

		public MxXmlSchemaMap SchemaMap { get; } = new MxXmlSchemaMap();

		public override object? GetEntity(Uri absoluteUri, string? role, Type ofObjectToReturn)
		{
			using Stream stream = (Stream)base.GetEntity(absoluteUri, role, ofObjectToReturn);
			if (stream == null)
			{
				return new MemoryStream();
			}
			string text = new StreamReader(stream).ReadToEnd();
			string location = "";
			string? targetNamespaceOfRootElementXml = XmlSchemaUtil.GetTargetNamespaceOfRootElementXml(text);
			// The first document fetched is stored under the empty location, which matches
			// MxXmlSchemaMap.ROOT_KEY. Later documents need a URI that ResolveUri has already
			// seen, or the dictionary lookup throws.
			if (SchemaMap.Entries.Any())
			{
				location = absoluteToRelative[absoluteUri];
			}
			SchemaMap.Add(targetNamespaceOfRootElementXml, location, text);
			// The using block disposes the original stream, so the text is handed back as a new
			// UTF-8 memory stream.
			return new MemoryStream(Encoding.UTF8.GetBytes(text));
		}

		public override Uri ResolveUri(Uri? baseUri, string relativeUri)
		{
			Uri? result = base.ResolveUri(baseUri, relativeUri);
			absoluteToRelative[result] = relativeUri;
			return result;
		}
	}
}
