/*
 * Creates AttributeElement instances whose path is the container's path extended by the
 * attribute's exposed name.
 */
namespace Zenranix.Modeler.Integration
{
    public static class AttributeElementFactory
    {
        public static AttributeElement Create(IElement? container, ExposedAttribute exposedAttribute)
        {
            var elementName = exposedAttribute.ExposedName;
            var elementPath = CreateElementPath(container, elementName);
            var element = new AttributeElement(container, elementPath, exposedAttribute);

            return element;
        }

        private static IElementPath CreateElementPath(IElement? container, string name)
        {
            var path = container?.Path.AddNameStep(name);
            // A null container leaves path null, so the name is added to a fresh root path
            // instead.
            path ??= new ElementPath().AddNameStep(name);
            return path;
        }
    }
}
