/*
 * Exposes a mapping object element to a property view. CollectProperties adds the static
 * properties of MappingObjectElement first and then those of the element's EntitySource.
 * GetDocumentObject returns the wrapped element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Property;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
    internal class MyPropertiesObject : PropertiesObject, IDocumentObjectProperties
    {
        private readonly MappingObjectElement mappingObjectElement;

        public MyPropertiesObject(MappingObjectElement mappingObjectElement)
        {
            this.mappingObjectElement = mappingObjectElement;
        }

        public override void CollectProperties(PropertyCollection properties)
        {
            PropertyCollectionUtil.AddStaticProperties(properties, typeof (MappingObjectElement), mappingObjectElement);
            mappingObjectElement.EntitySource.CollectProperties(properties);
        }

        public IDocumentObject GetDocumentObject()
        {
            return mappingObjectElement;
        }
    } 
}
