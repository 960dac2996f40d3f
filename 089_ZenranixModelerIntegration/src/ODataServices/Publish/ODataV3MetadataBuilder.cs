/*
 * Writes OData version 3 service metadata as an EDMX XML string for a published OData service.
 * Build nests the Edmx, DataServices and Schema elements. The schema holds one element per entity
 * type, then one Association per association set, then the entity container with its entity sets
 * and association sets. Association sets are computed once per call and shared by the entity type
 * builder, the association builder and the container, while the injected builders produce the
 * entity type and association elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [Service]
    public class ODataV3MetadataBuilder : IODataV3MetadataBuilder
    {
        private readonly IEdmAssociationV3Builder edmAssociationBuilder;
        private readonly IEdmEntityTypeV3Builder edmEntityTypeBuilder;
        
        public ODataV3MetadataBuilder(IEdmAssociationV3Builder edmAssociationBuilder, IEdmEntityTypeV3Builder edmEntityTypeBuilder)
        {
            this.edmAssociationBuilder = edmAssociationBuilder;
            this.edmEntityTypeBuilder = edmEntityTypeBuilder;
        }

        /// <summary>
        /// The only check is for a null service.
        /// </summary>
        private bool IsValid(PublishedODataService service)
        {
            if (service == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns an empty string for a null service instead of throwing.
        /// </summary>
        public string Build(PublishedODataService service)
        {
            if (!IsValid(service))
                return string.Empty;

            XDocument document = new XDocument { Declaration = new XDeclaration("1.0", "utf-8", null) };
            var edmxElement = GetEdmxElement(service);
            document.Add(edmxElement);

            // XDocument.ToString leaves out the XML declaration, so the declaration is written
            // separately, followed by a newline, before the root element.
            return $"{document.Declaration}{Environment.NewLine}{document}";
        }

        private XElement GetEdmxElement(PublishedODataService service)
        {
            var dataServicesElement = GetDataServicesElement(service);
            // The xmlns attributes bind the edmx and mx prefixes so the serialized output uses
            // those prefixes.
            return new XElement(Namespaces.edmx + "Edmx",
                                new XAttribute("Version", "1.0"),
                                new XAttribute(XNamespace.Xmlns + "edmx", Namespaces.edmx),
                                new XAttribute(XNamespace.Xmlns + "mx", Namespaces.mx),
                                dataServicesElement);
        }

        private XElement GetDataServicesElement(PublishedODataService service)
        {
            var schemaElement = GetSchemaElement(service);
            return new XElement(Namespaces.edmx + "DataServices",
                                new XAttribute(Namespaces.m + "DataServiceVersion", "3.0"),
                                new XAttribute(Namespaces.m + "MaxDataServiceVersion", "3.0"),
                                new XAttribute(XNamespace.Xmlns + "m", Namespaces.m),
                                schemaElement);
        }

        private XElement GetSchemaElement(PublishedODataService service)
        {
            // GetAssociationSets is lazy and builds new objects on each enumeration, so copying it
            // into a list builds the sets once and lets every consumer below see the same
            // instances.
            List<ODataAssociationSet> associationSets = new List<ODataAssociationSet>(GetAssociationSets(service));

            return new XElement(Namespaces.edm + "Schema", 
                                new XAttribute("Namespace", service.NamespaceName),
                                GetEntityTypeElements(service, associationSets),
                                GetEntityContainerElement(service, associationSets));
        }

        private IEnumerable<XElement> GetEntityTypeElements(PublishedODataService service, IList<ODataAssociationSet> associationSets)
        {         
            // Entity types come first and association elements after them, all as direct children
            // of the schema; the sequence is lazy and runs when the Schema element consumes it.
            foreach (EntityType entityType in service.EntityTypes)
            {
                yield return edmEntityTypeBuilder.Build(entityType, associationSets);
            }
            foreach (ODataAssociationSet associationSet in associationSets)
            {
                yield return edmAssociationBuilder.Build(associationSet, service.NamespaceName);
            }
        }

        private XElement GetEntityContainerElement(PublishedODataService service, IEnumerable<ODataAssociationSet> associationSets)
        {
            return new XElement(Namespaces.edm + "EntityContainer", 
                                new XAttribute("Name", "Entities"),
                                new XAttribute(Namespaces.m + "IsDefaultEntityContainer", "true"),
                                GetEntitySetElements(service),
                                GetAssociationSetElements(service, associationSets));
        }

        private IEnumerable<XElement> GetEntitySetElements(PublishedODataService service)
        {
            foreach (var entitySet in service.EntitySets)
            {
                // The EntityType attribute refers to the entity type by its qualified name.
                XElement xmlEntitySet = new XElement(Namespaces.edm + "EntitySet",
                                                     new XAttribute("Name", entitySet.ExposedName),
                                                     new XAttribute("EntityType", entitySet.EntityType.GetQualifiedName()));

                yield return xmlEntitySet;
            }
        }

        private IEnumerable<ODataAssociationSet> GetAssociationSets(PublishedODataService service)
        {
            // Yields nothing when the service does not publish associations, which leaves the
            // schema without Association and AssociationSet elements.
            if (!service.PublishAssociations)
                yield break;
            var associationSets = service.PublishedAssociationEndPairs();
            foreach (var associationSet in associationSets)
            {
                // Owner and changed-by associations get a null second side, so their second end is
                // not exposed and only one End element is written for them.
                if (associationSet.Item1.AssociationId == SystemModule.OwnerId ||
                    associationSet.Item1.AssociationId == SystemModule.ChangedById)
                {
                    yield return new ODataAssociationSet(associationSet.Item1, null);
                }
                else
                {
                    yield return new ODataAssociationSet(associationSet.Item1, associationSet.Item2);
                }
            }
        }

        private static IEnumerable<XElement> GetAssociationSetElements(PublishedODataService service,
            IEnumerable<ODataAssociationSet> associationSets)
        {
            foreach (var associationSet in associationSets)
            {
                // The Association attribute is the set name qualified by the service namespace,
                // e.g. namespace Default and name Order_Customer give Default.Order_Customer.
                var xassociation = new XElement(Namespaces.edm + "AssociationSet",
                    new XAttribute("Name", associationSet.Name),
                    new XAttribute("Association", service.NamespaceName + "." + associationSet.Name));
                // An End element is written only for exposed ends, parent before child.
                if (associationSet.ParentEnd.IsExposed)
                {
                    xassociation.Add(new XElement(Namespaces.edm + "End",
                        new XAttribute("Role", associationSet.ParentEnd.Role),
                        new XAttribute("EntitySet", associationSet.ParentEnd.EntitySet)));
                }
                if (associationSet.ChildEnd.IsExposed)
                {
                    xassociation.Add(new XElement(Namespaces.edm + "End",
                        new XAttribute("Role", associationSet.ChildEnd.Role),
                        new XAttribute("EntitySet", associationSet.ChildEnd.EntitySet)));
                }
                yield return xassociation;
            }
        }
    }
}
