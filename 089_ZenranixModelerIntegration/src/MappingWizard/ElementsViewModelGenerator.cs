/*
 * Points an import mapping at its schema source and returns an element selection view model rooted
 * at the matching element. For a WSDL source it stores the web service identifier and the service
 * and operation names on a new WSDL reference, then roots the view at the operation's response
 * element. For an XSD source it stores the schema identifier and the first root element's
 * qualified name, then roots the view at that element. Both methods replace
 * importMapping.SchemaRef before filling in the new reference.
 */
namespace Zenranix.Modeler.Integration.MappingWizard
{
    using Zenranix.Modeler.Integration.WebServices;
    using Zenranix.Modeler.Integration.XmlSchemas;
    using Zenranix.Modeler.Utility;
    using System.Linq;

    public class ElementsViewModelGenerator
    {
        public SelectXsdElementsViewModel CreateFromWsdl(ImportMapping importMapping, ImportedWebService importedWebService, OperationInfo operationInfo)
        {
            var importMappingWsdlRef = new ImportMappingWsdlRef(importMapping);
            importMapping.SchemaRef = importMappingWsdlRef;
            importMappingWsdlRef.WsdlFileId = importedWebService.Identifier;
            importMappingWsdlRef.ServiceName = operationInfo.Container.Name;
            importMappingWsdlRef.OperationName = operationInfo.Name;

            var selectXsdElementsViewModel = new SelectXsdElementsViewModel(operationInfo.ResponseElement);
            return selectXsdElementsViewModel;
        }

        public SelectXsdElementsViewModel CreateFromXsd(ImportMapping importMapping, MxXmlSchema schema)
        {
            var importMappingXmlSchemaRef = new ImportMappingXmlSchemaRef(importMapping);
            importMapping.SchemaRef = importMappingXmlSchemaRef;

            var rootElements = schema.GetRootElements();
            // Only the first root element is used and any others are ignored. If GetRootElements
            // yields nothing, First throws.
            var firstRootElement = rootElements.First();
            importMappingXmlSchemaRef.XmlSchemaId = schema.XmlSchemaIdentifier;
            importMappingXmlSchemaRef.XsdRootElementName = firstRootElement.QualifiedName.ToString();

            var selectXsdElementsViewModel = new SelectXsdElementsViewModel(firstRootElement);
            return selectXsdElementsViewModel;
        }
    }
}
