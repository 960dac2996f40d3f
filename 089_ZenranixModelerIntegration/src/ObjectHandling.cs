/*
 * Property-grid object tied to one object mapping element. Equality and the hash code both
 * delegate to that element, so two instances created for the same element compare equal.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Integration
{
    public class ObjectHandling : PropertiesObject
    {
        public readonly IObjectMappingElement objectMappingElement;

        public ObjectHandling(IObjectMappingElement objectMappingElement)
        {
            this.objectMappingElement = objectMappingElement;
        }

        [UsedImplicitly]
        private string Description
        {
            get { return "ObjectHandling"; }
        }

        public override int GetHashCode()
        {
            return objectMappingElement.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var po = obj as ObjectHandling;
            if (po == null)
                return false;

            return po.objectMappingElement == objectMappingElement;
        }
    }
}
