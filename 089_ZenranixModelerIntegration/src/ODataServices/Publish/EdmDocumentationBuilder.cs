/*
 * Turns the summary and description of any IHasPublicDocumentation item into an optional EDM
 * Documentation element, which the entity-type and property builders attach only when one is
 * returned.
 */
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

public static class EdmDocumentationBuilder {

	public static Option<XElement> GetDocumentation(IHasPublicDocumentation hasPublicDocumentation) {
		// None is returned only when both texts are null or empty, so callers never receive an
		// empty Documentation element.
		if (string.IsNullOrEmpty(hasPublicDocumentation.Summary) && string.IsNullOrEmpty(hasPublicDocumentation.Description)) {
			return Option.None;
		}

		var element = new XElement(Namespaces.edm + "Documentation");
		// Each child is added only for a non-empty text, so an item with just a description gets a
		// Documentation holding only LongDescription.
		if (!string.IsNullOrEmpty(hasPublicDocumentation.Summary)) {
			var summaryElement = new XElement(Namespaces.edm + "Summary") {
				Value = hasPublicDocumentation.Summary
			};
			element.Add(summaryElement);
		}

		if (!string.IsNullOrEmpty(hasPublicDocumentation.Description)) {
			var descriptionElement = new XElement(Namespaces.edm + "LongDescription") {
				Value = hasPublicDocumentation.Description
			};
			element.Add(descriptionElement);
		}

		return Option.Some(element);
	}
}
