namespace Zenranix.Modeler.Integration.WebServices
{
    using System.Collections.Generic;
    using System.IO;
    using System.Web.Services.Description;
    using System.Xml.Schema;

    using Zenranix.Modeler.Properties;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Collections;

    /// <summary>
    /// Holds the WSDLs and one compiled set of all their schemas, used to look up global elements
    /// and types by qualified name.
    /// </summary>
    public class WsdlImports
    {
        public WsdlImports(List<ServiceDescription> wsdls, List<XmlSchema> schemata)
        {
            this.wsdls = wsdls;

            schemaSet = new XmlSchemaSet();
            // Without a resolver, schemas that reference others by location are not downloaded
            // again; only the schemas added here are known.
            schemaSet.XmlResolver = null; // Do not use .net XmlUrlResolver for downloading imports. (we need this to load locally cached imports).

            foreach (var schema in schemata)
            {
                schemaSet.Add(schema);
            }

            foreach (var wsdl in wsdls)
            {
                foreach (XmlSchema schema in wsdl.Types.Schemas)
                {
                    schemaSet.Add(schema);
                }
            }

            /*
             * XmlSchemaSet.Add() wasn't working on the soap/encoding xm schema. It would simply not give an error,
             * but the global elements and global types defined in this schema would *not* be instantly visible 
             * in the schemaSet after adding it.
             * Somehow, the GlobalElements and Types show up after calling XmlSchemaSet.Compile(), (which we ought to do)
             * strangely enough only if all Adds() were called before calling Compile().
             * Calling Compile() should not do any harm, because Microsoft's own XmlSchemaCompiler does the same.
             */
            if (!schemaSet.Contains("http://schemas.xmlsoap.org/soap/encoding/"))
            {
                schemaSet.Add(XmlSchema.Read(new StringReader(Resources.soap_encoding_xsd), null));
            }

            // Compile must run after every Add, otherwise global elements and types may be missing
            // from the lookups.
            schemaSet.Compile();
        }

        private readonly List<ServiceDescription> wsdls;
        private readonly XmlSchemaSet schemaSet;

        public ReadOnlyList<ServiceDescription> ServiceDescriptions
        {
            get { return wsdls.ReadOnly(); }
        }

        /// <summary>
        /// Returns a new list each call, so changes to it do not affect the schema set.
        /// </summary>
        public List<XmlSchema> Schemas
        {
            get
            {
                var result = new List<XmlSchema>();
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    result.Add(schema);
                }

                return result;
            }
        }

        public XmlSchemaElement FindElement(System.Xml.XmlQualifiedName qname)
        {
            return schemaSet.GlobalElements[qname] as XmlSchemaElement;
        }

        public XmlSchemaType FindType(System.Xml.XmlQualifiedName qname)
        {
            return schemaSet.GlobalTypes[qname] as XmlSchemaType;
        }
    }
}
