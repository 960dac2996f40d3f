/*
 * Turns an EDMX navigation property and its partner into a domain-model association plus a pair of
 * OData navigation properties that refer to it. The multiplicities of the two ends decide the
 * association type and owner, and which end is a collection decides the parent. A plain
 * Association is created when both entities are in the same module, and a CrossAssociation
 * otherwise; both are tagged with the service as their remote source. Both navigation properties
 * point to the association through the parent model's module identifier and the unique association
 * name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using System;

namespace Zenranix.Modeler.Integration
{
    public static class EdmxNavigationPropertyExtensions
    {
        /// <summary>
        /// True only when both ends are Many. A missing partner gives false.
        /// </summary>
        private static bool IsManyToMany(this IEdmxNavigationProperty navigationProperty)
        {
            return navigationProperty.Multiplicity == EdmxMultiplicity.Many &&
                (navigationProperty.Partner?.Multiplicity == EdmxMultiplicity.Many);
        }

        /// <summary>
        /// True only when each end is One or ZeroOrOne. A missing partner gives false.
        /// </summary>
        private static bool IsOneToOne(this IEdmxNavigationProperty navigationProperty)
        {
            return ((navigationProperty.Multiplicity == EdmxMultiplicity.One || navigationProperty.Multiplicity == EdmxMultiplicity.ZeroOrOne) &&
                (navigationProperty.Partner?.Multiplicity == EdmxMultiplicity.One || navigationProperty.Partner?.Multiplicity == EdmxMultiplicity.ZeroOrOne));
        }

        public static void CreateAssociation(this IEdmxNavigationProperty navigationProperty, ODataEntity sourceODataEntity, ODataEntity targetODataEntity)
        {
            var sourceEntity = sourceODataEntity.Entity;
            var targetEntity = targetODataEntity.Entity;
            var service = sourceODataEntity.Container;
            var edmxAssociationName = navigationProperty.QualifiedAssociationName.Item2;
            // Many-to-many becomes a ReferenceSet and every other case becomes a Reference.
            // Ownership is Both for one-to-one and many-to-many, and Default otherwise.
            var associationType = IsManyToMany(navigationProperty) ? AssociationType.ReferenceSet : AssociationType.Reference;
            var associationOwner = IsOneToOne(navigationProperty) || IsManyToMany(navigationProperty) ? AssociationOwner.Both : AssociationOwner.Default;

            // Without a partner nothing is created: no association and no navigation properties on
            // either entity.
            if (navigationProperty.Partner == null)
            {
                return;
            }

            // The source is the parent only when its side is single-valued and the partner's side
            // is a collection. For example, Order.Customer (single) paired with Customer.Orders
            // (collection) makes Order the parent. If both sides are single, or both are
            // collections, the target becomes the parent.
            var parentIsSource = (navigationProperty.Type.IsCollection != navigationProperty.Partner.Type.IsCollection) && !navigationProperty.Type.IsCollection;
            var (parent, child) = parentIsSource ? (sourceEntity, targetEntity) : (targetEntity, sourceEntity);

            // The association lives in the parent's domain model, and its name comes from the
            // second part of the qualified EDMX association name, cleaned and made unique there.
            var domainModel = parent.Container;
            var associationName = domainModel.GetUniqueAssociationName(
                edmxAssociationName.ReplaceInvalidChars(true),
                false);

            // Entities in different modules need a cross-module association. Entities in the same
            // module get an ordinary one.
            if (((IDocumentObject)sourceEntity).GetModule() != ((IDocumentObject)targetEntity).GetModule())
            {
                var association = new CrossAssociation(domainModel, Guid.NewGuid(), associationName, parent, child, associationType, associationOwner,
                    DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, string.Empty)
                {
                    RemoteSourceDocumentId = (RemoteEntitySourceDocumentIdentifier)service.Identifier
                };
                parent.Container.AddCrossAssociation(association);
            }
            else
            {
                var association = new Association(domainModel, Guid.NewGuid(), associationName, parent, child, associationType, associationOwner,
                    DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, Location.Empty, Location.Empty, string.Empty)
                {
                    RemoteSourceDocumentId = (RemoteEntitySourceDocumentIdentifier)service.Identifier
                };
                parent.Container.AddAssociation(association);
            }

            // The identifier uses the same module and unique name under which the association was
            // just added, so both navigation properties resolve to it.
            var associationId = new AssociationIdentifier(((IDocumentObject)domainModel).GetModule().Identifier, associationName);

            var sourceNavProp = new ODataNavigationProperty(sourceODataEntity)
            {
                Name = navigationProperty.Name,
                AssociationId = associationId,
                ThisSideIsParent = parentIsSource
            };
            sourceODataEntity.NavigationProperties.Add(sourceNavProp);

            // The partner side takes the partner's EDMX name and the opposite parent flag, so
            // exactly one of the two navigation properties is marked as parent.
            var targetNavProp = new ODataNavigationProperty(targetODataEntity)
            {
                Name = navigationProperty.Partner.Name,
                AssociationId = associationId,
                ThisSideIsParent = !parentIsSource
            };
            targetODataEntity.NavigationProperties.Add(targetNavProp);
        }
    }
}
