/*
 * Produces the OData metadata as an XML string that starts with its declaration. Build nests Edmx,
 * DataServices and Schema elements. The schema holds the entity types, the association elements
 * and one entity container. Association sets are computed once per schema and shared by the entity
 * type builder, the association builder and the container so they all use the same sets. Without a
 * service the result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration
{
	public class ODataMetadataBuilder
	{
		private readonly IPublishedODataService publishedODataService;
		private readonly EdmEntityTypeBuilder edmEntityTypeBuilder;
		private readonly EdmAssociationBuilder edmAssociationBuilder;

		public ODataMetadataBuilder(IPublishedODataService publishedODataService)
		{
			this.publishedODataService = publishedODataService;
			this.edmEntityTypeBuilder = new EdmEntityTypeBuilder(publishedODataService);
			this.edmAssociationBuilder = new EdmAssociationBuilder(publishedODataService.NamespaceName);
		}

		private bool IsValid()
		{
			if (publishedODataService == null)
			{
				return false;
			}

			return true;
		}

		public string Build()
		{
			if (!IsValid())
			{
				return string.Empty;
			}
			var document = new XDocument();
			document.Declaration = new XDeclaration("1.0", "utf-8", null);

			var edmxElement = GetEdmxElement();
			document.Add(edmxElement);
			// XDocument.ToString leaves out the declaration, so it is prepended by hand, followed
			// by a newline.
			return string.Format("{0}{1}{2}", document.Declaration, Environment.NewLine, document);
		}

		private XElement GetEdmxElement()
		{
			// The edmx and mx prefixes are declared on the root so descendant elements can use
			// them.
			var edmxElement = new XElement(Namespaces.edmx + "Edmx", new XAttribute("Version", "1.0"),
										new XAttribute(XNamespace.Xmlns + "edmx", Namespaces.edmx),
										new XAttribute(XNamespace.Xmlns + "mx", Namespaces.mx), GetDataServicesElement());

			return edmxElement;
		}

		private XElement GetDataServicesElement()
		{
			// Declares OData version 3.0 and binds the m prefix used by later attributes.
			var dataServicesElement = new XElement(Namespaces.edmx + "DataServices",
													new XAttribute(Namespaces.m + "DataServiceVersion", "3.0"),
													new XAttribute(Namespaces.m + "MaxDataServiceVersion", "3.0"),
													new XAttribute(XNamespace.Xmlns + "m", Namespaces.m),
													GetSchemaElement());
			return dataServicesElement;
		}

		private XElement GetSchemaElement()
		{
			// Materialized so the lazy sequence runs once; each enumeration would create new
			// ODataAssociationSet objects.
			var associationSets = GetAssociationSets().ToList();

			var schemaElement = new XElement(Namespaces.edm + "Schema",
											new XAttribute("Namespace", publishedODataService.NamespaceName),
											GetEntityTypeElements(associationSets),
											GetEntityContainerElement(associationSets));

			return schemaElement;
		}

		private IEnumerable<XElement> GetEntityTypeElements(IList<ODataAssociationSet> associationSets)
		{
			// Entity types come first, then one association element per set.
			foreach (var resource in publishedODataService.Resources)
			{
				yield return edmEntityTypeBuilder.Build(resource, associationSets);
			}

			foreach (var associationSet in associationSets)
			{
				yield return edmAssociationBuilder.Build(associationSet);
			}
		}

		private XElement GetEntityContainerElement(IEnumerable<ODataAssociationSet> associationSets)
		{
			// The container name is the service path plus "Entities", for example path "orders"
			// gives "ordersEntities".
			var container = new XElement(Namespaces.edm + "EntityContainer", 
											new XAttribute("Name", publishedODataService.Path + "Entities"),
											new XAttribute(Namespaces.m + "IsDefaultEntityContainer", "true"),
											GetEntitySetElements(),
											GetAssociationSetElements(associationSets));
			return container;
		}

		private IEnumerable<XElement> GetEntitySetElements()
		{
			foreach (var resource in publishedODataService.Resources)
			{
				var element = new XElement(Namespaces.edm + "EntitySet", 
											new XAttribute("Name", resource.Path), 
											new XAttribute("EntityType", resource.QualifiedName));

				yield return element;
			}
		}

		private IEnumerable<ODataAssociationSet> GetAssociationSets()
		{
			// With associations unpublished there are no sets, hence no association or
			// AssociationSet elements.
			if (!publishedODataService.PublishAssociations)
			{
				yield break;
			}
			foreach (var (item1, item2) in publishedODataService.DataAssociationPairs())
			{
				// The Owner and ChangedBy system associations are paired with null instead of
				// their second member.
				if (item1.AssociationId == Projects.SystemModule.OwnerId || item1.AssociationId == Projects.SystemModule.ChangedById)
				{
					yield return new ODataAssociationSet(item1, null);
				}
				else
				{
					yield return new ODataAssociationSet(item1, item2);
				}
			}
		}

		private IEnumerable<XElement> GetAssociationSetElements(IEnumerable<ODataAssociationSet> associationSets)
		{
			foreach (var set in associationSets)
			{
				var element = new XElement(Namespaces.edm + "AssociationSet", new XAttribute("Name", set.Name),
											new XAttribute("Association", publishedODataService.NamespaceName + "." + set.Name));
				// Each End is written only when that end is exposed, so an AssociationSet may
				// carry one End or none.
				if (set.ParentEnd.IsExposed)
				{
					element.Add(new XElement(Namespaces.edm + "End", 
												new XAttribute("Role", set.ParentEnd.Role), 
												new XAttribute("EntitySet", set.ParentEnd.EntitySet)));
				}

				if (set.ChildEnd.IsExposed)
				{
					element.Add(new XElement(Namespaces.edm + "End", 
												new XAttribute("Role", set.ChildEnd.Role), 
												new XAttribute("EntitySet", set.ChildEnd.EntitySet)));
				}

				yield return element;
			}
		}
	}
}
