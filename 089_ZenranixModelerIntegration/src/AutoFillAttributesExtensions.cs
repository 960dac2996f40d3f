/*
 * Pairs the unmapped value children of an object mapping with entity attributes, matching names
 * without regard to case, and returns a readable report of the pairings. Candidates come from the
 * mapping's allowed attributes or, when an exposed entity is given, from that entity's exposed
 * attributes. Each match is written straight into the value element's Attribute, so the call
 * changes the mapping as well as reporting on it.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class AutoFillAttributesExtensions
    {
        public static string AutoFillAttributes(this IObjectMappingElement objectMappingElement, ExposedEntityBase? exposedEntityBase = null)
        {
            if (objectMappingElement.Entity == null)
            {
                return "No attributes have been mapped, since no entity is selected.";
            }

            // Both candidate lists are built once, before the loop. Only the list for the chosen
            // strategy is non-null, and the lambda below takes the same branch.
            var attributes = exposedEntityBase == null ? objectMappingElement.GetAllowedAttributes() : null;
            var exposedAttributes = exposedEntityBase?.CachedChildren.OfType<ExposedAttribute>().ToArray();

            return objectMappingElement.AutoFillAttributes(v =>
                exposedEntityBase == null
                    ? FindAttributeByName(attributes, v)
                    : FindAttributeByExposedName(exposedAttributes, v));
        }

        private static string AutoFillAttributes(this IObjectMappingElement objectMappingElement, Func<IValueMappingElement, IAttr?> findAttribute)
        {
            var mappedElements = new List<string>();
            foreach (var valueMappingElement in objectMappingElement.ValueChildren)
            {
                // Elements that already have an attribute are left alone. A second run therefore
                // maps nothing new.
                if (valueMappingElement.Attribute != null)
                {
                    continue;
                }
                var attr = findAttribute(valueMappingElement);
                if (attr == null)
                {
                    continue;
                }
                valueMappingElement.Attribute = attr;
                // Example: an export with Name Amount and DisplayPath Order/Amount gives " -
                // Attribute 'Amount' to schema element 'Order/Amount'". An import changes only the
                // wording; the arguments stay in the same positions.
                var message = string.Format(objectMappingElement.IsImport
                    ? " - Schema element '{1}' to attribute '{0}'"
                    : " - Attribute '{0}' to schema element '{1}'", valueMappingElement.Name, valueMappingElement.DisplayPath);
                mappedElements.Add(message);
            }
            if (!mappedElements.Any())
            {
                return "No attributes have been mapped, since they all were already paired with schema elements or no matching schema elements have been found.";
            }
            return "The following attributes have been mapped:" + Environment.NewLine + string.Join(Environment.NewLine, mappedElements);
        }

        private static IAttr? FindAttributeByName(IList<IAttr>? attributes, IValueMappingElement valueMappingElement)
        {
            // DisplayMapAutomaticallyName is tried first, and Name is tried only when that finds
            // nothing.
            return attributes.FirstOrDefault(a => a.Name.EqualsIgnoreCase(valueMappingElement.DisplayMapAutomaticallyName)) ??
                   attributes.FirstOrDefault(a => a.Name.EqualsIgnoreCase(valueMappingElement.Name));
        }

        private static IAttr? FindAttributeByExposedName(IEnumerable<ExposedAttribute> exposedAttributes, IValueMappingElement valueMappingElement)
        {
            // An exposed attribute whose Attribute is null counts as no match.
            return exposedAttributes.FirstOrDefault(a => a.ExposedName.EqualsIgnoreCase(valueMappingElement.Name))?.Attribute;
        }
    }
}
