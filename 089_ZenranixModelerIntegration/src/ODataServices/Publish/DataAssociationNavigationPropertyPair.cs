/*
 * Turns one or two published association ends into EDM navigation properties, using the caller's
 * getEntityType function to resolve entity identifiers to EDM entity types. The constructors hold
 * the ends, with the second optional. CreateNavigationProperties then builds either a lone
 * property declared on the first end's container entity or a partnered pair, and wraps each
 * property with the documentation of the end it came from.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal class DataAssociationNavigationPropertyPair
    {
        private readonly PublishedAssociationEnd side1;
        /// <summary>
        /// Absent when only one end is published, in which case no partner property is created.
        /// </summary>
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
        /// The first end always yields a navigation property; with both ends published the two are
        /// partners, each declared on the other's target, and each gets its own annotations.
        /// </summary>
        public IEnumerable<Annotated<IEdmNavigationProperty>> CreateNavigationProperties(System.Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            // ValueOrDefault returns null when no second end exists, which the null check relies on.
            var other = side2.ValueOrDefault();
            var property1 = other != null
                ? EdmNavigationProperty.CreateNavigationPropertyWithPartner(CreatEdmNavigationPropertyInfo(side1, getEntityType), CreatEdmNavigationPropertyInfo(other, getEntityType))
                : EdmNavigationProperty.CreateNavigationProperty(getEntityType(side1.Container.EntityId), CreatEdmNavigationPropertyInfo(side1, getEntityType));
            yield return Annotated<IEdmNavigationProperty>.WithDescription<IEdmNavigationProperty>(property1, side1);
            if (other != null)
            {
                // The partner was created together with property1, so it is read back from it
                // rather than built again.
                yield return Annotated<IEdmNavigationProperty>.WithDescription(property1.Partner, other);
            }
        }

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
