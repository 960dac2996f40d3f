/*
 * Produces the CSDL version 3 metadata document text for a published OData service. Build nests
 * Edmx, DataServices and Schema. The Schema holds the entity types, then the Association elements,
 * then the EntityContainer with its entity sets and association sets. The association sets are
 * computed once per schema and shared by the entity type builder, the association builder and the
 * container, so roles and relationship names match across the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public class ODataV3MetadataBuilder
    {
        private readonly PublishedODataService publishedODataService;
        private readonly EdmEntityTypeV3Builder edmEntityTypeBuilder;
        private readonly EdmAssociationV3Builder edmAssociationBuilder;

        public ODataV3MetadataBuilder(PublishedODataService publishedODataService)
        {
            this.publishedODataService = publishedODataService;
            edmEntityTypeBuilder = new EdmEntityTypeV3Builder(publishedODataService);
            edmAssociationBuilder = new EdmAssociationV3Builder(publishedODataService.NamespaceName);
        }

        private bool IsValid()
        {
            if (this.publishedODataService == null)
                return false;
            return true;
        }

        public string Build()
        {
            if (!IsValid())
            {
                return string.Empty;
            }
            var document = new XDocument
            {
                Declaration = new XDeclaration("1.0", "utf-8", null)
            };
            var edmxElement = GetEdmxElement();
            document.Add(edmxElement);

            // XDocument.ToString leaves out the declaration, so the declaration is prepended here
            // followed by a newline.
            return string.Format("{0}{1}{2}", document.Declaration, Environment.NewLine, document);
        }

        private XElement GetEdmxElement()
        {
            // The xmlns attributes are declared explicitly so that the output uses the edmx and mx
            // prefixes.
            var edmxElement = new XElement(Namespaces.edmx + "Edmx",
                new XAttribute("Version", "1.0"),
                new XAttribute(XNamespace.Xmlns + "edmx", Namespaces.edmx),
                new XAttribute(XNamespace.Xmlns + "mx", Namespaces.mx),
                GetDataServicesElement());
            
            return edmxElement;
        }

        private XElement GetDataServicesElement()
        {
            // Both the version and the maximum version are declared as 3.0, and the m prefix is
            // bound here for these attributes.
            var dataServicesElement = new XElement(Namespaces.edmx + "DataServices",
                new XAttribute(Namespaces.m + "DataServiceVersion", "3.0"),
                new XAttribute(Namespaces.m + "MaxDataServiceVersion", "3.0"),
                new XAttribute(XNamespace.Xmlns + "m", Namespaces.m),
                GetSchemaElement());
            return dataServicesElement;
        }

        private XElement GetSchemaElement()
        {
            // Materialized once because the lazy iterator would otherwise build new sets and
            // repeat the pair search for each of its three consumers.
            var associationSets = GetAssociationSets().ToList();
            return new XElement(Namespaces.edm + "Schema",
                new XAttribute("Namespace", publishedODataService.NamespaceName),
                GetEntityTypeElements(associationSets),
                GetEntityContainerElement(associationSets));
        }

        /// <summary>
        /// Entity types are listed first, then one Association element per set.
        /// </summary>
        private IEnumerable<XElement> GetEntityTypeElements(IList<ODataAssociationSet> associationSets)
        {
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
            // The container name is the service path followed by "Entities", so "Sales" gives
            // "SalesEntities".
            return new XElement(Namespaces.edm + "EntityContainer",
                new XAttribute("Name", publishedODataService.Path + "Entities"),
                new XAttribute(Namespaces.m + "IsDefaultEntityContainer", "true"),
                GetEntitySetElements(),
                GetAssociationSetElements(associationSets));
        }

        private IEnumerable<XElement> GetEntitySetElements()
        {
            foreach (var resource in publishedODataService.Resources)
            {
                var element = new XElement(Namespaces.edm + "EntitySet",
                    new XAttribute("Name", resource.Path),
                    new XAttribute("EntityType", resource.GetQualifiedName()));
                yield return element;
            }
        }

        private IEnumerable<ODataAssociationSet> GetAssociationSets()
        {
            // When associations are not published, the sequence is empty. No Association or
            // AssociationSet elements are written, and the entity type builder writes association
            // members as plain properties.
            if (!publishedODataService.PublishAssociations)
            {
                yield break;
            }

            foreach (var (side1, side2) in publishedODataService.DataAssociationPairs())
            {
                // Owner and changed-by system associations are built one-sided: any other side is
                // dropped, so the set exposes only side1's end.
                if (side1.AssociationId == SystemModule.OwnerId || side1.AssociationId == SystemModule.ChangedById)
                {
                    yield return new ODataAssociationSet(side1, null);
                }
                else
                {
                    yield return new ODataAssociationSet(side1, side2);
                }
            }
        }

        private IEnumerable<XElement> GetAssociationSetElements(IEnumerable<ODataAssociationSet> associationSets)
        {
            foreach (var associationSet in associationSets)
            {
                var element = new XElement(Namespaces.edm + "AssociationSet",
                    new XAttribute("Name", associationSet.Name),
                    new XAttribute("Association", publishedODataService.NamespaceName + "." + associationSet.Name));
                // Only exposed ends are listed, so a one-sided set gets a single End.
                if (associationSet.ParentEnd.IsExposed)
                {
                    element.Add(new XElement(Namespaces.edm + "End", new XAttribute("Role", associationSet.ParentEnd.Role), new XAttribute("EntitySet", associationSet.ParentEnd.EntitySet)));
                }

                if (associationSet.ChildEnd.IsExposed)
                {
                    element.Add(new XElement(Namespaces.edm + "End", new XAttribute("Role", associationSet.ChildEnd.Role), new XAttribute("EntitySet", associationSet.ChildEnd.EntitySet)));
                }

                yield return element;
            }
            
        }
    }
}
