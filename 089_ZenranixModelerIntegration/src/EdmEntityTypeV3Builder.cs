/*
 * Builds the CSDL EntityType element for one published resource. It writes the name, an optional
 * BaseType, optional documentation, a Key element and then one Property or NavigationProperty per
 * child member, in member order. The association sets passed in are the same list that the
 * metadata builder turns into Association elements. Navigation properties therefore point at roles
 * that exist in those elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class EdmEntityTypeV3Builder
    {
        private readonly PublishedODataService publishedODataService;
        private readonly EdmPropertyV3Builder edmPropertyBuilder;

        public EdmEntityTypeV3Builder(PublishedODataService publishedODataService)
        {
            this.publishedODataService = publishedODataService;
            edmPropertyBuilder = new EdmPropertyV3Builder(publishedODataService.NamespaceName);
        }

        public XElement Build(PublishedODataResource publishedODataResource, IList<ODataAssociationSet> associationSets) {
            var dataEntity = publishedODataResource.DataEntity;
            var exposedName = publishedODataResource.ExposedName;
            var childMembers = dataEntity.ChildMembers;
            var element = new XElement(Namespaces.edm + "EntityType", new XAttribute("Name", exposedName));
            if (publishedODataService.UseGeneralization && dataEntity.Entity.HasGeneralization)
            {
                // Single throws unless exactly one published resource has the generalization's
                // entity id.
                var generalization = publishedODataService.Resources.Single(resource => resource.DataEntity.EntityId.Equals(dataEntity.Entity.Generalization.Identifier));
                element.Add(new XAttribute("BaseType", generalization.GetQualifiedName()));
            }
            var documentation = EdmDocumentationBuilder.GetDocumentation(publishedODataResource);
            if (documentation.HasValue)
            {
                element.Add(documentation.Value);
            }
            // The Key element is written only when at least one member is a key. Its PropertyRefs
            // follow member order.
            if (childMembers.Any(m => m.IsKey))
            {
                var keyNames = childMembers.Where(m => m.IsKey).Select(m => m.GetExposedName()).ToList();
                element.Add(GetKeyElement(keyNames));
            }
            element.Add(GetPropertyElements(childMembers, associationSets));

            return element;
        }

        private XElement GetKeyElement(IEnumerable<string> keyNames)
        {
            return new XElement(Namespaces.edm + "Key", GetPropertyRefElements(keyNames));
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
                var dataType = member.DataType;
                // Association members become navigation properties when a matching set exists, and
                // plain properties otherwise.
                var dataAssociation = member as IDataAssociation;
                if (dataAssociation != null)
                {
                    if (publishedODataService.PublishAssociations)
                    {
                        // FindFrom gives the opposite end and FindTo gives this association's own
                        // end. Both match the same set, so associationFrom is set whenever
                        // associationTo is.
                        var associationFrom = associationSets.Select(set => set.FindFrom(dataAssociation)).FirstOrDefault(end => end != null);
                        var associationTo = associationSets.Select(set => set.FindTo(dataAssociation)).FirstOrDefault(end => end != null);
                        if (associationTo != null)
                        {
                            yield return edmPropertyBuilder.BuildNavigationProperty(dataAssociation, associationFrom, associationTo);
                            continue;
                        }
                    }
                    // An association without child members falls back to an Integer property,
                    // which is written as Edm.Int64. An association with child members keeps its
                    // own data type.
                    if (!dataAssociation.ChildMembers.Any())
                    {
                        dataType = DataType.Integer;
                    }
                }

                yield return edmPropertyBuilder.BuildProperty(member, dataType);
            }
        }
    }
}
