/*
 * Builds the optional Documentation element from an item's summary and description text, for use
 * on entity types, properties and navigation properties.
 */
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class EdmDocumentationBuilder
    {
        public static Option<XElement> GetDocumentation(IHasPublicDocumentation hasPublicDocumentation)
        {
            // A null or empty summary and description together give None, so callers add no
            // element.
            if (string.IsNullOrEmpty(hasPublicDocumentation.Summary) && string.IsNullOrEmpty(hasPublicDocumentation.Description))
            {
                return Option.None;
            }
            // Summary comes before LongDescription, and each child is added only when its text is
            // non-empty.
            var documentationElement = new XElement(Namespaces.edm + "Documentation");
            if (!string.IsNullOrEmpty(hasPublicDocumentation.Summary))
            {
                var summaryElement = new XElement(Namespaces.edm + "Summary") { Value = hasPublicDocumentation.Summary };
                documentationElement.Add(summaryElement);
            }

            if (!string.IsNullOrEmpty(hasPublicDocumentation.Description))
            {
                var descriptionElement = new XElement(Namespaces.edm + "LongDescription") { Value = hasPublicDocumentation.Description };
                documentationElement.Add(descriptionElement);
            }
            return Option.Some(documentationElement);
        }
    }
}
