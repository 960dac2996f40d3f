/*
 * Exposes an export mapping object element in a property grid: the element type's static
 * properties come first, then the properties of its export entity source. The wrapped element is
 * also returned as the document object behind these properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Property;

namespace Zenranix.Modeler.Integration
{
    internal class ExportMappingObjectProperties : PropertiesObject, IDocumentObjectProperties
    {
        private readonly ExportMappingObjectElement exportMappingObjectElement;

        public ExportMappingObjectProperties(ExportMappingObjectElement exportMappingObjectElement)
        {
            this.exportMappingObjectElement = exportMappingObjectElement;
        }

        public override void CollectProperties(PropertyCollection properties)
        {
            PropertyCollectionUtil.AddStaticProperties(properties, typeof(ExportMappingObjectElement), exportMappingObjectElement);
            exportMappingObjectElement.ExportEntitySource.CollectProperties(properties);
        }

        public IDocumentObject GetDocumentObject()
        {
            return exportMappingObjectElement;
        }
    }
}
