using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration;

// IMPORTANT: placed all factory methods in a central location, so there shouldn't be any places 
// where the EntityElement class directly construct or clone stuff.

public static class EntityElementFactory
{
    public static EntityElement Create(IDocumentObject container, ExposedEntity? exposedEntity)
    {
        if (exposedEntity == null)
        {
            // A missing exposed entity gives a null element, and callers must handle that.
            return null;
        }

        // With ExposedName "Customers" and item name "Customer", the path is Customers/Customer.
        IElementPath path = new ElementPath()
            .AddNameStep(exposedEntity.ExposedName)
            .AddNameStep(exposedEntity.ExposedItemName);
        return new EntityElement(container, path, exposedEntity);
    }

    public static List<Element> GetChildElements(EntityElement element)
    {
        // Members whose CreateElement returns null, such as those referencing a deleted attribute
        // or association, are dropped.
        return element.ExposedEntity.CachedChildren
            .OfType<ExposedMember>()
            .Select(childMember => childMember.CreateElement(element))
            .Where(m => m != null)
            .ToList();
    }
}
