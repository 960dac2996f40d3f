/*
 * Stores the text of each schema document keyed by location, and lets XmlSchemaMapResolver serve
 * those texts back to an XML reader. The resolver pairs each relative location with a generated
 * urn URI in ResolveUri, and GetEntity maps that URI back to the stored text, so a document must
 * be resolved before it can be fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
	public class XmlSchemaMap : IEnumerable<KeyValuePair<string, string>>
	{
		public const string ROOT_KEY = "";

		readonly Dictionary<string, string> schemas;

		public XmlSchemaMap()
		{
			schemas = new Dictionary<string, string>();
		}

		public void Add(string location, string contents)
		{
			// Dictionary.Add throws on a duplicate location; the indexer setter overwrites
			// instead.
			schemas.Add(location, contents);
		}

		public bool ContainsKey(string location)
		{
			return schemas.ContainsKey(location);
		}

		public string this[string location]
		{
			get
			{
				// Throws for an unknown location, so callers should check ContainsKey first.
				return schemas[location];
			}
			set
			{
				schemas[location] = value;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return schemas.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return schemas.GetEnumerator();
		}
	}

	public class XmlSchemaMapResolver : XmlResolver
	{
		readonly Dictionary<string, string> absoluteUriMap;
		readonly XmlSchemaMap schemaMap;

		public XmlSchemaMapResolver(XmlSchemaMap schemaMap)
		{
			this.schemaMap = schemaMap;
			absoluteUriMap = new Dictionary<string, string>();
		}

		public override System.Net.ICredentials Credentials
		{
			set { }
		}

		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			// Only URIs generated by ResolveUri are known; any other URI yields null. The lookup
			// scans the map's values linearly.
			if (!absoluteUriMap.ContainsValue(absoluteUri.ToString()))
				return null;

			var relativeUri = absoluteUriMap.First(pair => pair.Value == absoluteUri.ToString()).Key;

			if (!schemaMap.ContainsKey(relativeUri))
				return null;

			// The stored text is encoded as UTF-8 into a new stream on each call.
			return new MemoryStream(Encoding.UTF8.GetBytes(schemaMap[relativeUri]));
		}

		public override System.Uri ResolveUri(System.Uri baseUri, string relativeUri)
		{
			// baseUri is not used, so the same relative string from different documents shares one
			// entry; GenerateAbsoluteUri supplies the value for a string not yet in the map.
			var absoluteUri = absoluteUriMap.GetOrCreate(relativeUri, GenerateAbsoluteUri);
			return new Uri(absoluteUri);
		}

		static string GenerateAbsoluteUri()
		{
			// A new GUID on each call keeps every generated urn distinct.
			return string.Format("urn:{0}", Guid.NewGuid());
		}
	}
}
