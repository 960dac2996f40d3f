/*
 * Builds the EDM EntityType element for one published entity type: its name, an optional BaseType,
 * documentation, a Key and one Property or NavigationProperty per published member. The XML for
 * each member comes from the injected IEdmPropertyV3Builder. For each association-end member, the
 * association sets passed in are searched to find both ends. Children are added in the order
 * Documentation, Key, then properties.
 */
using System.Linq;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using System.Collections.Generic;

[Service]
public class EdmEntityTypeV3Builder : IEdmEntityTypeV3Builder {

	private readonly IEdmPropertyV3Builder edmPropertyBuilder;

	public EdmEntityTypeV3Builder(IEdmPropertyV3Builder edmPropertyBuilder) {
		this.edmPropertyBuilder = edmPropertyBuilder;
	}

	public XElement Build(EntityType entityType, System.Collections.Generic.IList<ODataAssociationSet> associationSets) {
		var service = entityType.Container;
		var exposedName = entityType.ExposedName;
		IList<PublishedMember> publishedMembers = entityType.ChildMembers;

		var element = new XElement(Namespaces.edm + "EntityType", new XAttribute("Name", exposedName));

		if (service.UseGeneralization && entityType.Entity.HasGeneralization) {
			// Single throws if the service has no entity type, or more than one, with the
			// generalization's identifier, so with generalization on, the parent type must be
			// published in the same service.
			var parentType = service.EntityTypes.Single(t => t.EntityId.Equals(entityType.Entity.Generalization.Identifier));
			element.Add(new XAttribute("BaseType", parentType.GetQualifiedName()));
		}

		var docElement = EdmDocumentationBuilder.GetDocumentation(entityType);
		if (docElement.HasValue) {
			element.Add(docElement.Value);
		}

		// Key is omitted when no member is part of the key; otherwise it holds one PropertyRef per
		// key member, in member order.
		if (publishedMembers.Any(m => m.PartOfKey)) {
			var keyNames = publishedMembers.Where(m => m.PartOfKey).Select(m => m.ExposedName).ToList();
			element.Add(GetKeyElement(keyNames));
		}

		// GetPropertyElements is a lazy iterator; XElement.Add enumerates it here, so the property
		// builder runs during this call and any exception it throws leaves Build.
		element.Add(GetPropertyElements(publishedMembers, associationSets, service));
		return element;
	}

	private XElement GetKeyElement(System.Collections.Generic.IEnumerable<string> keyNames) {
		return new XElement(Namespaces.edm + "Key", GetPropertyRefElements(keyNames));
	}

	private System.Collections.Generic.IEnumerable<XElement> GetPropertyRefElements(System.Collections.Generic.IEnumerable<string> keyNames) {
		foreach (var keyName in keyNames) {
			var propertyRef = new XElement(Namespaces.edm + "PropertyRef", new XAttribute("Name", keyName));
			yield return propertyRef;
		}
	}

	private System.Collections.Generic.IEnumerable<XElement> GetPropertyElements(System.Collections.Generic.IEnumerable<PublishedMember> members, System.Collections.Generic.IList<ODataAssociationSet> associationSets, PublishedODataService service) {
		foreach (var member in members) {
			var type = member.DataType;

			if (member is PublishedAssociationEnd associationEnd) {
				if (service.PublishAssociations) {
					// FindFrom and FindTo are tried on every set and the first non-null result of
					// each is kept.
					var end = associationSets.Select(set => set.FindFrom(associationEnd)).FirstOrDefault(end => end != null);
					var otherEnd = associationSets.Select(set => set.FindTo(associationEnd)).FirstOrDefault(end => end != null);

					if (otherEnd != null) {
						yield return edmPropertyBuilder.BuildNavigationProperty(associationEnd, end, otherEnd, service.NamespaceName);
						continue;
					}
				}

				// Reached when associations are not published or no set yields a far end: the
				// member becomes a plain Integer property, which the property builder writes as
				// Edm.Int64.
				type = DataType.Integer;
			}

			yield return edmPropertyBuilder.BuildProperty(member, type);
		}
	}
}
