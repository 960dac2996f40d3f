/*
 * Property-grid object for an entity attribute that has no value mapping; it returns the attribute
 * as the document object. Equality and hashing use the description text.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Integration
{
    class UnmappedAttribute : PropertiesObject, IDocumentObjectProperties
    {
        private readonly IAttr attribute;
        private readonly IObjectMappingElement objectMappingElement;

        public UnmappedAttribute(IAttr attribute)
        {
            this.attribute = attribute;
        }

        public UnmappedAttribute(IAttr attribute, IObjectMappingElement objectMappingElement)
        {
            this.attribute = attribute;
            this.objectMappingElement = objectMappingElement;
        }

        public IDocumentObject GetDocumentObject()
        {
            return attribute;
        }

        private string Description
        {
            // An element named Order with attribute Total gives "Order Total (not mapped)".
            // Without an element, the text becomes "Parameter Total (not mapped)".
            get { return (objectMappingElement != null ? objectMappingElement.Name : "Parameter") + " " + attribute.Name + " (not mapped)"; }
        }

        public override int GetHashCode()
        {
            return Description.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var po = obj as UnmappedAttribute;
            if (po == null)
                return false;

            return po.Description == Description;
        }
    }
}
