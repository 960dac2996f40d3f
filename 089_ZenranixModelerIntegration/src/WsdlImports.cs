/*
 * Merges the schemas passed in, plus those embedded in each service description, into one schema
 * set that is compiled in the constructor. It then looks up global elements and types by qualified
 * name. The service descriptions are held as given and handed out read-only.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class WsdlImports
    {
        private readonly List<ServiceDescription> serviceDescriptions;
        private readonly XmlSchemaSet schemaSet;

        public WsdlImports(List<ServiceDescription> serviceDescriptions, List<XmlSchema> schemata)
        {
            this.serviceDescriptions = serviceDescriptions;

            schemaSet = new XmlSchemaSet();
            // With no resolver, imports and includes are not fetched, so every needed schema must
            // be among those passed in or embedded.
            schemaSet.XmlResolver = null;

            foreach (var schema in schemata)
            {
                schemaSet.Add(schema);
            }

            foreach (ServiceDescription description in serviceDescriptions)
            {
                foreach (XmlSchema schema in description.Types.Schemas)
                {
                    schemaSet.Add(schema);
                }
            }
            
            // The SOAP encoding and XML namespace schemas are loaded from embedded resources only
            // when no supplied schema already has that target namespace.
            if (!schemaSet.Contains("http://schemas.xmlsoap.org/soap/encoding/"))
            {
                schemaSet.Add(XmlSchema.Read(new StringReader(Resources.Soap_encoding_xsd), null));
            }

            if (!schemaSet.Contains("http://www.w3.org/XML/1998/namespace"))
            {
                schemaSet.Add(XmlSchema.Read(new StringReader(Resources.Xml_xsd), null));
            }

            schemaSet.Compile();
        }

        public ReadOnlyList<ServiceDescription> ServiceDescriptions
        {
            get
            {
                return serviceDescriptions.ReadOnly();
            }
        }

        public List<XmlSchema> Schemas
        {
            get
            {
                // Each read copies the set's schemas into a new list, so changing the list does
                // not touch the set.
                List<XmlSchema> schemas = new List<XmlSchema>();
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    schemas.Add(schema);
                }
                
                return schemas;
            }
        }

        public XmlSchemaElement FindElement(XmlQualifiedName qname)
        {
            // Returns null when no global element has that name.
            return schemaSet.GlobalElements[qname] as XmlSchemaElement;
        }

        public XmlSchemaType FindType(XmlQualifiedName qname)
        {
            return schemaSet.GlobalTypes[qname] as XmlSchemaType;
        }
    }
}
