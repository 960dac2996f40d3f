/*
 * Moves an entity from one module's domain model to another, keeping the guids of the entity, its
 * attributes and its indexes, and converting its associations so they still connect the same
 * entities. CanMoveEntity and CanMoveEntityTo give a reason when a move is not allowed. MoveEntity
 * records the identifier renames the move implies. When applyChanges is set, it also edits both
 * domain models and rewrites usages; when it is false, the call is a dry run that only returns
 * those renames. MoveEntityAndSave applies the move and saves both domain models.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    public class EntityMover :IEntityMover
    {
        private readonly IStorageUI storageUI;

        public EntityMover(IStorageUI storageUI)
        {
            this.storageUI = storageUI;
        }

        public bool CanMoveEntity(IEntity entity, out string reason)
        {
            // A count of one means the entity's module is the only app store or user module, so
            // there is nowhere to move it.
            if (entity.GetProject().GetModules(ModuleCategory.AppStoreAndUser).Count == 1)
            {
                reason = "There are no other user modules present.";
                return false;
            }

            // A cross-module association whose child entity does not resolve blocks the move.
            if (entity.GetAssociations(false, AssociationDirection.Both, AllowedAssociationType.All, false).OfType<CrossAssociation>().Any(crossAssociation => crossAssociation.ChildEntity == null))
            {
                reason = "This entity has one or more broken cross-module associations.";
                return false;
            }

            reason = null;
            return true;
        }

        public bool CanMoveEntityTo(IEntity entity, IModule module, out string reason)
        {
            // The entity name must be free in the target domain model.
            if (module.DomainModel.IsNameInUse(entity.Name))
            {
                reason = "The " + module.DomainModel.TypeAndName(true, true) + " already contains an entity, association or enumeration named '" + entity.Name + "'.";
                return false;
            }

            // Associations parented by this entity move with it, so their names must also be free
            // in the target.
            foreach (IAssociation directAssociation in entity.GetDirectlyParentedAssociations())
            {
                if (module.DomainModel.IsNameInUse(directAssociation.Name))
                {
                    reason = "The " + module.DomainModel.TypeAndName(true, true) + " already contains an entity, association or enumeration named '" + directAssociation.Name + "'.";
                    return false;
                }
            }

            reason = null;
            return true;
        }

        public List<IdentifierRename> MoveEntity(IEntity oldEntity, IModule newModule, bool applyChanges)
        {
            var identifierRenames = new List<IdentifierRename>();
            var transformation = new Dictionary<object, object>();

            // For the main entity, we always record the rename and create a copy
            identifierRenames.Add(new IdentifierRename(oldEntity.Identifier, new EntityIdentifier(newModule.Identifier, oldEntity.Name)));
            
            DomainModel oldModule = (DomainModel)oldEntity.Container;
            DomainModel newDomainModel = (DomainModel)newModule.DomainModel;

            // The copy takes the original's guid so the entity keeps its identity across modules.
            IEntity newEntity = Replicator.MakeCopy(oldEntity, newDomainModel);
            newEntity.Guid = oldEntity.Guid;
            var newAttrs = newEntity.Attributes.ToList();
            var oldAttrs = oldEntity.Attributes.ToList();
            // Attributes are paired by position, so the copy's attribute list must match the
            // original's in order and length. Indexes are paired the same way below.
            for (int i = 0; i < newAttrs.Count; i++)
            {
                newAttrs[i].Guid = oldAttrs[i].Guid;
            }

            for (int i = 0; i < newEntity.Indexes.Count; i++)
            {
                newEntity.Indexes[i].DataStorageGuid = oldEntity.Indexes[i].DataStorageGuid;
            }

            // If we have agreed to the move, then perform the actual move of the entity.
            if (applyChanges)
            {
                // Deletes the original from the old domain model before adding the copy to the new
                // one.
                oldModule.UnsafeDeleteEntity(oldEntity);
                newDomainModel.UnsafeAddEntity(newEntity);
                transformation[oldEntity] = newEntity;
            }

            // Walks only the entity's own associations, not inherited ones. Plain associations are
            // handled first; every other association is cast to CrossAssociation.
            foreach (IAssociation oldAssociation in oldEntity.GetAssociations(includeInherited: false))
            {
                var association = oldAssociation as Association;
                
                // If the association we're processing now is an association, we know its parent or child is the entity we're moving
                if (association != null)
                {
                    // The plain association is removed from the old module in every case; the
                    // branches below decide what replaces it.
                    if (applyChanges)
                    {
                        // We're copying the association, so delete it from all lists
                        oldModule.UnsafeDeleteAssociation(association);
                    }

                    // First case: the association is an association from the moved entity to itself, or vice-versa
                    if (association.Parent == association.Child)
                    {
                        // A self-association is renamed into the new module and recreated there
                        // with both ends on the copy.
                        identifierRenames.Add(new IdentifierRename(association.Identifier, new AssociationIdentifier(newModule.Identifier, association.Name)));

                        // Copy the association in the new module and modify the right references
                        if (applyChanges)
                        {
                            Association newAssociation = association.Duplicate(newEntity, newEntity);
                            newDomainModel.UnsafeAddAssociation(newAssociation);
                            transformation[association] = newAssociation;
                        }
                        continue;
                    }

                    // The entity is the parent, the association will become a cross association
                    if (association.Parent == oldEntity)
                    {
                        // When the moved entity is the parent, the association follows it to the
                        // new module and runs from the copy to the unchanged child.
                        identifierRenames.Add(new IdentifierRename(association.Identifier, new AssociationIdentifier(newModule.Identifier, association.Name)));
                        
                        if (applyChanges)
                        {
                            CrossAssociation crossAssociation = association.ConvertToCrossAssociation(newEntity, association.Child);
                            newDomainModel.UnsafeAddCrossAssociation(crossAssociation);
                            transformation[association] = crossAssociation;
                        }
                        continue;
                    }

                    // The entity is the child, the association will become a cross association
                    if (applyChanges)
                    {
                        // When the moved entity is the child, the association stays with its
                        // parent in the old module. Its identifier keeps the old module, so no
                        // rename is recorded.
                        CrossAssociation crossAssociation = association.ConvertToCrossAssociation(association.Parent, newEntity);
                        oldModule.UnsafeAddCrossAssociation(crossAssociation);
                    }
                    continue;
                }

                // The association must be a cross association
                CrossAssociation oldCrossAssociation = (CrossAssociation)oldAssociation;
                
                // The module that owns the cross-association is the parent entity's module.
                DomainModel associationModule = (DomainModel)oldCrossAssociation.Parent.Container;

                // First case: the parent entity is the one we're moving
                if (oldCrossAssociation.Parent == oldEntity)
                {
                    identifierRenames.Add(new IdentifierRename(oldCrossAssociation.Identifier, new AssociationIdentifier(newModule.Identifier, oldCrossAssociation.Name)));
                    if (applyChanges)
                    {
                        associationModule.UnsafeDeleteCrossAssociation(oldCrossAssociation);

                        IEntity childEntity = oldCrossAssociation.ChildEntity;
                        // If the child lives in the destination module, both ends end up together
                        // and the cross-association becomes a plain association. Otherwise it
                        // stays a cross-association, now owned by the new module.
                        if (childEntity?.Container == newDomainModel)
                        {
                            Association newAssociation = oldCrossAssociation.ConvertToAssociation(newEntity, childEntity);
                            newDomainModel.UnsafeAddAssociation(newAssociation);
                            transformation[oldCrossAssociation] = newAssociation;
                        }
                        else
                        {
                            CrossAssociation newCrossAssociation = oldCrossAssociation.Duplicate(newEntity, oldCrossAssociation.ChildEntity);
                            newDomainModel.UnsafeAddCrossAssociation(newCrossAssociation);
                            transformation[oldCrossAssociation] = newCrossAssociation;
                        }
                    }
                    continue;
                }

                // Second case: the child entity is the one we're moving
                if (associationModule == newDomainModel)
                {
                    if (applyChanges)
                    {
                        // Delete the cross-association, create a regular association
                        associationModule.UnsafeDeleteCrossAssociation(oldCrossAssociation);

                        // When the parent lives in the destination module, the cross-association
                        // becomes a plain association there. With the parent in any third module,
                        // it is left unchanged.
                        Association newAssociation = oldCrossAssociation.ConvertToAssociation(oldCrossAssociation.Parent, newEntity);
                        associationModule.UnsafeAddAssociation(newAssociation);
                    }
                }
            }


            if (applyChanges)
            {
                // Rewrites the usages collected for the copy with every recorded rename, so
                // references follow the new identifiers.
                var usages = Usages.Collect(newEntity);
                Renamer.ApplyRenames(identifierRenames, usages.GetAllUsages());
            }

            // The renames are returned whether or not changes were applied.
            return identifierRenames;
        }

        public void MoveEntityAndSave(IEntity oldEntity, IModule newModule)
        {
            // Both domain models are read before the move and saved as separate units once
            // MoveEntity has run with applyChanges set.
            IProject project = oldEntity.GetProject();

            // Save the destination module first, then the source.
            IDomainModel oldModule = oldEntity.Container;
            IDomainModel newDomainModel = newModule.DomainModel;
            
            MoveEntity(oldEntity, newModule, applyChanges: true);
            storageUI.SaveUnit(newDomainModel, project, null);
            storageUI.SaveUnit(oldModule, project, null);
        }
    }
}
