/*
 * Turns one or two data associations into OData navigation properties. Each side's entity type is
 * resolved through the caller's lookup function by entity identifier. With a second side present,
 * the two properties are created as partners; otherwise one property is declared on the entity
 * type of the first side's container. Each property is returned together with the description
 * annotations of the association it came from.
 */
using System;
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    internal class DataAssociationNavigationPropertyPair
    {
        private readonly DataAssociation side1;
        /// <summary>
        /// When this holds no value, only side1 produces a navigation property.
        /// </summary>
        private readonly Option<DataAssociation> side2;

        public DataAssociationNavigationPropertyPair(DataAssociation side1, Option<DataAssociation> side2)
        {
            this.side1 = side1;
            this.side2 = side2;
        }

        public DataAssociationNavigationPropertyPair((DataAssociation, DataAssociation) pair) : this(pair.Item1, Option.From(pair.Item2)) { }

        public IEnumerable<Annotated<IEdmNavigationProperty>> CreateNavigationProperties(
            Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            // With both sides published the two properties are partners, each declared on the
            // other's target; a single side is declared on the entity that publishes it.
            var property1 = side2.TryGetValue(out var dataAssociation2)
                ? EdmNavigationProperty.CreateNavigationPropertyWithPartner(CreatEdmNavigationPropertyInfo(side1, getEntityType), CreatEdmNavigationPropertyInfo(dataAssociation2, getEntityType))
                : EdmNavigationProperty.CreateNavigationProperty(getEntityType(((IDataEntityBase)side1.Container).EntityId), CreatEdmNavigationPropertyInfo(side1, getEntityType));
            yield return Annotated<IEdmNavigationProperty>.WithDescription<IEdmNavigationProperty>(property1, side1);

            // The second property is read from property1.Partner, so it is the partner object
            // created above and the two stay linked.
            if (dataAssociation2 != null)
            {
                yield return Annotated<IEdmNavigationProperty>.WithDescription(property1.Partner, dataAssociation2);
            }
        }

        /// <summary>
        /// Multiplicity is Many only when the association reports IsMany for the container entity.
        /// A null Association or a false result gives ZeroOrOne, so One is never produced here.
        /// </summary>
        private static EdmNavigationPropertyInfo CreatEdmNavigationPropertyInfo(
            DataAssociation dataAssociation,
            Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            return new EdmNavigationPropertyInfo
            {
                Name = dataAssociation.ExposedName,
                Target = getEntityType(dataAssociation.EntityId),
                TargetMultiplicity = dataAssociation.Association?.IsMany(dataAssociation.ContainerEntity) == true
                    ? EdmMultiplicity.Many
                    : EdmMultiplicity.ZeroOrOne
            };
        }
    }
}
