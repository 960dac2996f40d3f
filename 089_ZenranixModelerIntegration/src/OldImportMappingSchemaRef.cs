/*
 * Declares the stored model objects that tell an import mapping where its schema comes from. An
 * abstract reference is owned by an ImportMapping; one subclass names an XML schema and root
 * element, and the other names an imported web service, service and operation. The ModelClass and
 * ModelProperty attributes give each class and property its name in the ImportMappings model,
 * which can differ from the C# name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ImportMappings", "ImportMappingSchemaRef")]
    public abstract class OldImportMappingSchemaRef : DocumentObject<ImportMapping>
    {
        protected OldImportMappingSchemaRef(ImportMapping container) : base(container) { }
    }

    [ModelClass("ImportMappings", "ImportMappingXmlSchemaRef")]
    public class OldImportMappingXmlSchemaRef : OldImportMappingSchemaRef
    {
        public OldImportMappingXmlSchemaRef(ImportMapping container) : base(container) { }

        [ModelProperty("XmlSchema")]
        public XmlSchemaIdentifier XmlSchemaId
        {
            get;
            set;
        }

        [ModelProperty("XsdRootElementName")]
        public string XsdRootElementName
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Registered under the model name ImportMappingWsdlRef rather than its class name.
    /// </summary>
    [ModelClass("ImportMappings", "ImportMappingWsdlRef")]
    public class OldImportMappingWebServiceRef : OldImportMappingSchemaRef
    {
        public OldImportMappingWebServiceRef(ImportMapping container) : base(container) { }

        [ModelProperty("WsdlFile")]
        public ImportedWebServiceIdentifier ImportedWebServiceId
        {
            get;
            set;
        }

        [ModelProperty("ServiceName")]
        public string ServiceName
        {
            get;
            set;
        }

        [ModelProperty("OperationName")]
        public string OperationName
        {
            get;
            set;
        }
    }
}
