using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// Pairs the two ends of a published association; the second end is optional, so an association
    /// exposed from one side produces one navigation property.
    /// </summary>
    internal class DataAssociationNavigationPropertyPair
    {
        private readonly PublishedAssociationEnd side1;
        private readonly Option<PublishedAssociationEnd> side2;

        public DataAssociationNavigationPropertyPair(PublishedAssociationEnd side1, Option<PublishedAssociationEnd> side2)
        {
            this.side1 = side1;
            this.side2 = side2;
        }

        public DataAssociationNavigationPropertyPair((PublishedAssociationEnd Side1, PublishedAssociationEnd Side2) pair)
            : this(pair.Side1, Option.From(pair.Side2))
        { }

        /// <summary>
        /// The first end always yields a navigation property and also receives the association's
        /// role annotation; the second end gets only its own annotations.
        /// </summary>
        public IEnumerable<Annotated<IEdmNavigationProperty>> CreateNavigationProperties(System.Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            yield return new Annotated<IEdmNavigationProperty>(
                CreateEdmNavigationProperty(side1, getEntityType),
                annotations => (
                    side1.Annotate(annotations).
                    DataModel.GetRoleAnnotation(side1.Association)
                )
            );
            // ValueOrDefault returns null when no second end exists, which the null check relies on.
            var other = side2.ValueOrDefault();
            if (other != null)
            {
                yield return new Annotated<IEdmNavigationProperty>(
                    CreateEdmNavigationProperty(other, getEntityType),
                    annotations => other.Annotate(annotations)
                );
            }
        }

        private static IEdmNavigationProperty CreateEdmNavigationProperty(PublishedAssociationEnd associationEnd, System.Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            var navigationPropertyInfo = CreatEdmNavigationPropertyInfo(associationEnd, getEntityType);

            var property = new EdmNavigationProperty(navigationPropertyInfo);
            return property;
        }

        /// <summary>
        /// The multiplicity is Many only when the association reports many for the container's
        /// entity; a null association or any other answer gives ZeroOrOne.
        /// </summary>
        private static EdmNavigationPropertyInfo CreatEdmNavigationPropertyInfo(PublishedAssociationEnd associationEnd, System.Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            var info = new EdmNavigationPropertyInfo
            {
                Name = associationEnd.ExposedName,
                Target = getEntityType(associationEnd.EntityId),
                TargetMultiplicity = associationEnd.Association?.IsMany(associationEnd.Container.Entity) == true ? EdmMultiplicity.Many : EdmMultiplicity.ZeroOrOne
            };
            return info;
        }
    }
}
