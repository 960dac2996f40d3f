/*
 * Maps one EDM navigation property and its partner onto one association in the domain model, plus
 * a pair of ODataNavigationProperty records. The association name is read by reflection from the
 * runtime object's "Association" property. The multiplicities of both ends choose the association
 * type and ownership, and collection-ness decides which entity is the parent. Entities in
 * different modules get a CrossAssociation, otherwise a plain Association. Both navigation records
 * share one AssociationId and carry opposite ThisSideIsParent flags.
 */
using System;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class EdmNavigationPropertyExtensions
    {
        public static (string? Namespace, string Name) QualifiedAssociationName(this IEdmNavigationProperty navigationProperty)
        {
            // If the runtime type has no "Association" property, association is null, so both the
            // name and the namespace come back null.
            object? association = navigationProperty.GetType().GetProperty("Association")?.GetValue(navigationProperty);
            var type = association?.GetType();
            string name = (string)type?.GetProperty("Name")?.GetValue(association);
            return (((string?) type?.GetProperty("Namespace")?.GetValue(association)), name);
        }

        public static bool IsManyToMany(this IEdmNavigationProperty navigationProperty)
            => navigationProperty.Multiplicity() == EdmMultiplicity.Many && navigationProperty.Partner.Multiplicity() == EdmMultiplicity.Many;

        /// <summary>
        /// Supported cases are 1-1, 1-0..1, 0..1-1 and 0..1-0..1
        /// </summary>
        public static bool IsOneToOne(this IEdmNavigationProperty navigationProperty)
        {
            // True for any mix of One and ZeroOrOne on the two ends. Many on either end gives
            // false.
            return 
                (navigationProperty.Multiplicity() == EdmMultiplicity.One || navigationProperty.Multiplicity() == EdmMultiplicity.ZeroOrOne) 
                && 
                (navigationProperty.Partner.Multiplicity() == EdmMultiplicity.One || navigationProperty.Partner.Multiplicity() == EdmMultiplicity.ZeroOrOne);
        }

        public static void CreateAssociation(this IEdmNavigationProperty navigationProperty, ODataEntity sourceODataEntity, ODataEntity targetODataEntity)
        {
            var sourceEntity = sourceODataEntity.Entity;
            var targetEntity = targetODataEntity.Entity;
            var consumedODataService = sourceODataEntity.Container;

            var (nsd, name) = navigationProperty.QualifiedAssociationName();
            var partnerNavigationProperty = navigationProperty.Partner;

            // Every case that is not many-to-many, one-to-one included, becomes OneToMany.
            // One-to-one is told apart only by the Both ownership on the next line.
            var associationType = navigationProperty.IsManyToMany() ? AssociationType.ManyToMany : AssociationType.OneToMany;
            var ownershipType = navigationProperty.IsOneToOne() || navigationProperty.IsManyToMany() ? AssociationOwner.Both : AssociationOwner.Default;
            // True only when exactly one end is a collection and it is the partner end. For
            // example, a single-valued Customer property whose partner is a collection of Orders
            // makes the source the parent. One-to-one and many-to-many ends are equal, so they
            // give false, and the target becomes the parent.
            var thisIsParent = navigationProperty.Type.IsCollection() != partnerNavigationProperty.Type.IsCollection() && !navigationProperty.Type.IsCollection();

            var (parent, child) = thisIsParent ? (sourceEntity, targetEntity) : (targetEntity, sourceEntity);  //create associations with the parent on the left to avoid confusion for the user

            // The association is created in the parent entity's domain model, so in the
            // cross-module case it lands in the parent's module.
            var domainModel = parent.Container;
            var associationName = domainModel.GetUniqueAssociationName(NameUtil.ReplaceInvalidChars(name, true));
            // The identifier is built from the parent module and the same unique name given to the
            // constructors below. This lets both navigation records point at the association.
            var associationId = new AssociationIdentifier(domainModel.GetModule().Identifier, associationName);

            // The two branches differ only in the class created and the Location arguments. Both
            // delete behaviours are DeleteMeButKeepReferences.
            if (sourceEntity.GetModule() != targetEntity.GetModule())
            {
                var crossAssociation = new CrossAssociation(domainModel,
                    Guid.NewGuid(), 
                    associationName,
                    parent, 
                    child,
                    associationType,
                    ownershipType,
                    DeletingBehavior.DeleteMeButKeepReferences, 
                    DeletingBehavior.DeleteMeButKeepReferences, 
                    string.Empty)
                {
                    RemoteSourceDocumentId = (RemoteEntitySourceDocumentIdentifier)consumedODataService.Identifier
                };

                parent.Container.AddCrossAssociation(crossAssociation);
            }
            else
            {
                var association = new Association(domainModel, 
                    Guid.NewGuid(), 
                    associationName, 
                    parent, 
                    child, 
                    associationType,
                    ownershipType, 
                    DeletingBehavior.DeleteMeButKeepReferences, 
                    DeletingBehavior.DeleteMeButKeepReferences, 
                    Location.Empty, 
                    Location.Empty, 
                    string.Empty)
                {
                    RemoteSourceDocumentId = (RemoteEntitySourceDocumentIdentifier)consumedODataService.Identifier
                };

                parent.Container.AddAssociation(association);
            }
            
            // The record keeps the EDM navigation property name, not the domain association name.
            var sourceNavigationProperty = new ODataNavigationProperty(sourceODataEntity)
            {
                Name = navigationProperty.Name,
                AssociationId = associationId,
                ThisSideIsParent = thisIsParent
            };
            sourceODataEntity.NavigationProperties.Add(sourceNavigationProperty);


            // The partner's record uses the partner's EDM name with the parent flag inverted, so
            // exactly one of the two records is marked as the parent side.
            var targetNavigationProperty = new ODataNavigationProperty(targetODataEntity)
            {
                Name = partnerNavigationProperty.Name,
                AssociationId = associationId,
                ThisSideIsParent = !thisIsParent,
            };
            targetODataEntity.NavigationProperties.Add(targetNavigationProperty);
        }
    }
}
