using System;
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Links two association ends that form one relationship; side2 is empty when only one end is
    /// published, so the pair yields a single navigation property.
    /// </summary>
    internal class DataAssociationNavigationPropertyPair
    {
        private readonly DataAssociation side1;
        private readonly Option<DataAssociation> side2;

        public DataAssociationNavigationPropertyPair(DataAssociation side1, Option<DataAssociation> side2)
        {
            this.side1 = side1;
            this.side2 = side2;
        }

        public DataAssociationNavigationPropertyPair((DataAssociation, DataAssociation) pair) : this(pair.Item1, Option.From(pair.Item2)) { }

        /// <summary>
        /// Yields side1's property first and then, when present, side2's, each pointing at the
        /// other as its partner; getEntityType must resolve every referenced entity id.
        /// </summary>
        public IEnumerable<Annotated<IEdmNavigationProperty>> CreateNavigationProperties(
            Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            yield return side1.CreateEdmStructuralProperty(getEntityType, side2);

            if (side2.TryGetValue(out var dataAssociation2))
            {
                yield return dataAssociation2.CreateEdmStructuralProperty(getEntityType, Option.From(side1));
            }
        }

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
