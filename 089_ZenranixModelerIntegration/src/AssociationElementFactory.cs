/*
 * Builds AssociationElement instances whose element path comes from their container. It also lists
 * the children of an association by turning each exposed member of its ExposedAssociation into an
 * element placed under it.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class AssociationElementFactory
    {
        public static AssociationElement Create(IElement? container, ExposedAssociation exposedAssociation, IEntity entity)
        {
            var elementPath = CreateElementPath(container, exposedAssociation);
            var element = new AssociationElement(container, elementPath, exposedAssociation, entity);

            return element;
        }

        private static IElementPath CreateElementPath(IElement? container, IElement exposedAssociation)
        {
            var exposedName = exposedAssociation.ExposedName;
            // With no container, or with a container whose Path is null, the path starts from a
            // new root.
            var elementPath = (container != null ? container.Path : null) ?? new ElementPath();
            var elementName = elementPath.AddNameStep(exposedName);
            if (!exposedAssociation.IsMany)
            {
                return elementName;
            }
            // A repeated association gets a second step for the item, for example Lines followed
            // by the item name.
            return elementName.AddNameStep(exposedAssociation.ExposedItemName);
        }

        public static List<Element> GetChildElements(AssociationElement element)
        {
            // Only ExposedMember children count, and CreateElement results that are null are
            // dropped.
            var exposedObjectMembers = element.ExposedAssociation.CachedChildren.OfType<ExposedMember>();
            var messageElementBase = exposedObjectMembers.Select(childMember => childMember.CreateElement(element)).Where(m => m != null);
            return messageElementBase.ToList();
        }
    }
}
