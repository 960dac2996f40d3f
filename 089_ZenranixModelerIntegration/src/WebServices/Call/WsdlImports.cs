using System.Collections.Generic;
using System.Xml.Schema;
using System.Web.Services.Description;
using Zenranix.Modeler.Utility;
using System.IO;
using Zenranix.Modeler.Properties;
using System.Xml;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	/// <summary>
	/// Combines standalone schemas and the schemas inline in WSDLs into one compiled set for global
	/// element and type lookups.
	/// </summary>
	public class WsdlImports
	{
		private readonly List<ServiceDescription> wsdls;
		private readonly XmlSchemaSet schemaSet;

		public WsdlImports(List<ServiceDescription> wsdls, List<XmlSchema> schemata)
		{
			this.wsdls = wsdls;
			schemaSet = new XmlSchemaSet();
			schemaSet.XmlResolver = null; // prevent duplicate import errors

			foreach (XmlSchema schema in schemata)
			{
				schemaSet.Add(schema);
			}

			//when the wsdl is imported from disk we need both the wsdl and the xsd's
			//for some reason the schemas in the inline wsdl are shared instances when the wsdl is imported from disk		

			foreach (ServiceDescription wsdl in wsdls)
			{
				foreach (XmlSchema schema in wsdl.Types.Schemas)
				{
					schemaSet.Add(schema);
				}
			}

			// The SOAP encoding schema is added from resources when no given schema declares its
			// namespace, so references into that namespace still compile.
			if (!schemaSet.Contains("http://schemas.xmlsoap.org/soap/encoding/"))
			{
				schemaSet.Add(XmlSchema.Read(new StringReader(Resources.soap_encoding_xsd), null));
			}

			// Compile throws if the combined schemas have errors, so a failing set never produces
			// an instance.
			schemaSet.Compile();
		}

		public ReadOnlyList<ServiceDescription> ServiceDescriptions
		{
			get { return EnumerableUtil.ReadOnly<ServiceDescription>(wsdls); }
		}

		/// <summary>
		/// Returns a fresh copy on each call; changing the list does not affect the set.
		/// </summary>
		public List<XmlSchema> Schemas
		{
			get
			{
				List<XmlSchema> result = new List<XmlSchema>();
				foreach (XmlSchema schema in schemaSet.Schemas())
				{
					result.Add(schema);
				}
				return result;
			}
		}

		/// <summary>
		/// Returns null when the name is unknown. This is only meaningful after Compile has filled
		/// GlobalElements.
		/// </summary>
		public XmlSchemaElement FindElement(XmlQualifiedName qname)
		{
			return schemaSet.GlobalElements[qname] as XmlSchemaElement;
		}

		public XmlSchemaType FindType(XmlQualifiedName qname)
		{
			return schemaSet.GlobalTypes[qname] as XmlSchemaType;
		}
	}
}
