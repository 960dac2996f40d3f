/*
 * Builds the EDM EntityType element for one published OData resource. Build names it by the
 * exposed name and adds a BaseType when generalization is used and the entity has one. It then
 * adds optional documentation, a Key element listing key members, and one element per member.
 * Member elements come from EdmPropertyBuilder: associations with a matching end in the passed-in
 * association sets become navigation properties, and everything else becomes a plain Property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
	public class EdmEntityTypeBuilder
	{
		private readonly IPublishedODataService publishedODataService;
		private readonly EdmPropertyBuilder edmPropertyBuilder;

		public EdmEntityTypeBuilder(IPublishedODataService publishedODataService)
		{
			this.publishedODataService = publishedODataService;
			this.edmPropertyBuilder = new EdmPropertyBuilder(publishedODataService.NamespaceName);
		}

		public XElement Build(IPublishedODataResource publishedODataResource, IList<ODataAssociationSet> associationSets)
		{
			var entity = publishedODataResource.DataEntity;
			var name = publishedODataResource.ExposedName;
			var members = entity.ChildMembers;

			var element = new XElement(Namespaces.edm + "EntityType", new XAttribute("Name", name));

			if (publishedODataService.UseGeneralization && entity.Entity.HasGeneralization)
			{
				// Single throws unless exactly one published resource wraps the generalization
				// entity, so a published specialization needs its generalization published as
				// well.
				var genEntity = publishedODataService.Resources.Single(resource => resource.DataEntity.EntityId.Equals(entity.Entity.Generalization.Identifier));
				element.Add(new XAttribute("BaseType", genEntity.GetQualifiedName()));
			}

			var documentationElement = EdmDocumentationBuilder.GetDocumentation(publishedODataResource);
			if (documentationElement.HasValue)
			{
				element.Add(documentationElement.Value);
			}

			// The Key element is omitted when no member is a key; PropertyRef order follows member
			// order.
			if (members.Any(m => m.IsKey))
			{
				var keyNames = members.Where(m => m.IsKey).Select(m => m.GetExposedName()).ToList();
				element.Add(GetKeyElement(keyNames));
			}

			element.Add(GetPropertyElements(members, associationSets));

			return element;
		}

		private XElement GetKeyElement(IEnumerable<string> keyNames)
		{
			var element = new XElement(Namespaces.edm + "Key", GetPropertyRefElements(keyNames));
			return element;
		}

		private IEnumerable<XElement> GetPropertyRefElements(IEnumerable<string> keyNames)
		{
			foreach (var keyName in keyNames)
			{
				var element = new XElement(Namespaces.edm + "PropertyRef", new XAttribute("Name", keyName));
				yield return element;
			}
		}

		private IEnumerable<XElement> GetPropertyElements(IEnumerable<IDataMember> members, IList<ODataAssociationSet> associationSets)
		{
			foreach (var member in members)
			{
				var type = member.DataType;

				if (member is IDataAssociation association)
				{
					if (publishedODataService.PublishAssociations)
					{
						// Each end is the first non-null match across the sets, so the from and to
						// ends may come from different sets.
						var associationFrom = associationSets.Select(set => set.FindFrom(association)).FirstOrDefault(end => end != null);
						var associationTo   = associationSets.Select(set => set.FindTo(association)).FirstOrDefault(end => end != null);
						// A navigation property is only emitted when a to end was found; otherwise
						// the association falls through to a plain property.
						if (associationTo != null)
						{
							yield return edmPropertyBuilder.BuildNavigationProperty(association, associationFrom, associationTo);
							continue;
						}
					}
					// An association with no child members is written as an Integer property
					// instead of using its own data type.
					if (!association.ChildMembers.Any())
					{
						type = DataType.Integer;
					}
				}


				// The sequence is lazy, so BuildProperty runs when XElement.Add enumerates it.
				yield return edmPropertyBuilder.BuildProperty(member, type);
			}
		}
	}
}
