namespace Zenranix.Modeler.Integration
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// XmlResolver for resource strings.
	/// </summary>
	public class XmlAbsoluteSchemaMapResolver : XmlResolver
	{
		private readonly MxXmlSchemaMap schemaMap;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlAbsoluteSchemaMapResolver"/> class.
		/// </summary>
		/// <param name="schemaMap">The schema mapping.</param>
		public XmlAbsoluteSchemaMapResolver(MxXmlSchemaMap schemaMap)
		{
			this.schemaMap = schemaMap;
		}

		/// <summary>
		/// Sets the credentials for the current resource request.
		/// </summary>
		public override ICredentials Credentials
		{
			// Credentials are ignored, because entities are only read from the in-memory map.
			set { }
		}

		/// <summary>
		/// Maps a URI to an object containing the actual resource.
		/// </summary>
		/// <param name="absoluteUri">Absolute URI to resource.</param>
		/// <param name="role">Role/Application-specific identifier of XML element requiring this resource. For root element, equals null. Currently, only XML Schema processor specifies named role to xs:import and xs:include locations. Value of the role for these resource requests is equal to the public URI of XML Schema namespace.</param>
		/// <param name="ofObjectToReturn">Type of object expected for return value.</param>
		/// <returns>If type = Stream, returns Stream object, else returns null.</returns>
		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			// The lookup uses the absolute URI text, so map locations must be stored in that same
			// absolute form to be found.
			var location = absoluteUri.ToString();
			if (!this.schemaMap.ContainsLocation(location))
			{
				// Returning null for an unknown location means nothing is loaded for that
				// location; there is no fallback to the network or the file system.
				return null;
			}

			var contents = this.schemaMap.GetContents(location);

			// The contents are encoded as UTF-8, so the declared encoding of a stored schema
			// should agree with that.
			return new MemoryStream(Encoding.UTF8.GetBytes(contents));
		}
	}
}
