/*
 * Moves an entity from its domain model into another module's domain model. CanMoveEntity and
 * CanMoveEntityTo are checks a caller runs first; they report the first failing reason through a
 * ref string. MoveEntity copies the entity, carries over storage GUIDs, rebuilds each association
 * as local or cross-module to suit the new placement, and collects the identifier renames. With
 * applyChanges false, no Unsafe add or delete call runs and no renames are applied, but the rename
 * list is still built. MoveEntityAndSave runs the move with changes applied and then saves both
 * domain models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ServiceAttribute]
    public class EntityMover : IEntityMover
    {
        /// <summary>
        /// storageUI is only used when saving, usagesProvider applies the renames, and
        /// explorerOperations deletes the old view source document.
        /// </summary>
        private readonly IStorageUI storageUI;
        private readonly IUsagesProvider usagesProvider;
        private readonly IExplorerOperations explorerOperations;

        public EntityMover(IStorageUI storageUI, IUsagesProvider usagesProvider, IExplorerOperations explorerOperations)
        {
            this.storageUI = storageUI;
            this.usagesProvider = usagesProvider;
            this.explorerOperations = explorerOperations;
        }

        /// <summary>
        /// Checks conditions that hold whatever the target module is; reason is only written when
        /// false is returned.
        /// </summary>
        public bool CanMoveEntity(IEntity entity, ref string reason)
        {
            // Can't move an entity when the project has only one user module.
            if (entity.GetProject().GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).Count == 1)
            {
                reason = "There are no other user modules present.";
                return false;
            }

            // MoveEntity reads ChildEntity to rebuild cross associations, so an association whose
            // child no longer resolves blocks the move.
            if (entity.GetAssociations(false, AssociationDirection.Both, AllowedAssociationType.All, false, false).OfType<CrossAssociation>().Any(crossAssociation => crossAssociation.ChildEntity == null))
            {
                reason = "This entity has one or more broken cross-module associations.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only names that travel with the entity are checked: the entity's own name and those of
        /// associations it directly parents. Associations where it is the child stay in their
        /// parent's module.
        /// </summary>
        public bool CanMoveEntityTo(IEntity entity, Core.IModule module, ref string reason)
        {
            if (module.DomainModel.IsNameInUse(entity.Name))
            {
                reason = "The " + Description.TypeAndName(module.DomainModel, true) + " already contains an entity, association or enumeration named '" + entity.Name + "'.";
                return false;
            }

            foreach (IAssociation association in entity.GetDirectlyParentedAssociations())
            {
                if (module.DomainModel.IsNameInUse(association.Name))
                {
                    reason = "The " + Description.TypeAndName(module.DomainModel, true) + " already contains an entity, association or enumeration named '" + association.Name + "'.";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The returned list starts with the entity's rename, followed by one rename for each
        /// association whose parent is the moved entity. Associations where the entity is only the
        /// child keep their identifiers because they stay in the parent's module.
        /// </summary>
        public List<IdentifierRename> MoveEntity(IEntity oldEntity, Core.IModule newModule, bool applyChanges)
        {
            List<IdentifierRename> identifierRenames = new List<IdentifierRename>();
            // For example, an entity named Order moving into module Billing gets an identifier
            // with Billing's identifier as parent and the same name Order.
            identifierRenames.Add(new IdentifierRename(oldEntity.Identifier, new EntityIdentifier(newModule.Identifier, oldEntity.Name)));
            // Both casts assume the concrete DomainModel type, which provides the Unsafe add and
            // delete methods used below.
            DomainModel oldModel = (DomainModel)oldEntity.Container;
            DomainModel newModel = (DomainModel)newModule.DomainModel;

            // Make a copy of the entity in its new home.
            IEntity newEntity = oldEntity.MakeCopy<IEntity>(newModel);
            // The copy keeps the old DataStorageGuid so stored data stays linked to the moved
            // entity.
            newEntity.DataStorageGuid = oldEntity.DataStorageGuid;

            List<IAttr> attributes = newEntity.Attributes.ToList();
            List<IAttr> oldAttributes = oldEntity.Attributes.ToList();
            // Attributes are paired by position, which relies on the copy having the same
            // attributes in the same order.
            for (int i = 0; i < attributes.Count; i++)
            {
                attributes[i].DataStorageGuid = oldAttributes[i].DataStorageGuid;
            }

            // Indexes are paired by position in the same way.
            for (int i = 0; i < newEntity.Indexes.Count; i++)
            {
                newEntity.Indexes[i].DataStorageGuid = oldEntity.Indexes[i].DataStorageGuid;
            }

            if (applyChanges)
            {
                // Fix the entity structure.
                oldModel.UnsafeDeleteEntity(oldEntity);
                newModel.UnsafeAddEntity(newEntity, oldEntity);

                // Fix view entity source
                if (newEntity.IsViewEntity)
                {
                    // An OQL view source refers to a source document in the old module. A new
                    // document with the same OQL, named after the entity, is added to the new
                    // module, and the source is repointed to it. The old document is deleted last.
                    // If the reference does not resolve to a ViewEntitySourceDocument, the source
                    // is left unchanged.
                    if (newEntity.Source is OqlViewEntitySource source)
                    {
                        if (source.SourceDocumentId?.ResolveAsDocument(newEntity) is ViewEntitySourceDocument originalSourceDocument)
                        {
                            var sourceDocument = new ViewEntitySourceDocument(newModule, newEntity.Name) { Oql = originalSourceDocument.Oql };
                            newModule.AddDocument(sourceDocument);
                            source.SourceDocumentId = sourceDocument.Identifier;
                            explorerOperations.DeleteDocuments(new[] { originalSourceDocument });
                        }
                    }
                }
            }

            // Fix associations
            foreach (IAssociation oldAssociation in oldEntity.GetAssociations(false, AssociationDirection.Both, AllowedAssociationType.All, false, true))
            {
                // The association deletion/creation order is important, because they cannot have the same name at any given time.
                if (oldAssociation is Association oldLocalAssociation)
                {
                    if (applyChanges)
                    {
                        oldModel.UnsafeDeleteAssociation(oldLocalAssociation);
                    }

                    // A self-association moves whole and stays local in the new model. If the
                    // moved entity is the parent, the association becomes a cross association in
                    // the new model that points back at the child. Otherwise the moved entity is
                    // the child, and the association becomes a cross association in the old model
                    // that points at the new entity.
                    if (oldLocalAssociation.Parent == oldLocalAssociation.Child)
                    {
                        identifierRenames.Add(new IdentifierRename(oldLocalAssociation.Identifier, new AssociationIdentifier(newModule.Identifier, oldLocalAssociation.Name)));
                        if (applyChanges)
                        {
                            Association newAssociation = ShallowCopyAssociation(oldLocalAssociation, newEntity, newEntity);
                            newModel.UnsafeAddAssociation(newAssociation);
                        }
                    }
                    else if (oldLocalAssociation.Parent == oldEntity)
                    {
                        identifierRenames.Add(new IdentifierRename(oldLocalAssociation.Identifier, new AssociationIdentifier(newModule.Identifier, oldLocalAssociation.Name)));
                        if (applyChanges)
                        {
                            CrossAssociation newAssociation = ShallowConvertToCrossAssociation(oldLocalAssociation, newEntity, oldLocalAssociation.Child);
                            newModel.UnsafeAddCrossAssociation(newAssociation);
                        }
                    }
                    else
                    {
                        // No rename is needed here, because the association stays in the old
                        // module under the same name.
                        if (applyChanges)
                        {
                            CrossAssociation newAssociation = ShallowConvertToCrossAssociation(oldLocalAssociation, oldLocalAssociation.Parent, newEntity);
                            oldModel.UnsafeAddCrossAssociation(newAssociation);
                        }
                    }
                }
                else
                {
                    // Any association that is not a local Association is cast directly, so any
                    // other type throws InvalidCastException.
                    CrossAssociation oldCrossAssociation = (CrossAssociation)oldAssociation;
                    // A cross association is stored in its parent entity's domain model.
                    DomainModel oldAssociationContainer = (DomainModel)oldCrossAssociation.Parent.Container;
                    if (oldCrossAssociation.Parent == oldEntity)
                    {
                        identifierRenames.Add(new IdentifierRename(oldCrossAssociation.Identifier, new AssociationIdentifier(newModule.Identifier, oldCrossAssociation.Name)));
                        if (applyChanges)
                        {
                            oldAssociationContainer.UnsafeDeleteCrossAssociation(oldCrossAssociation);

                            // For example, moving an entity from module A to module B when its
                            // cross association points at an entity already in B turns that
                            // association into a local one in B. If the child is anywhere else, it
                            // stays a cross association.
                            if (oldCrossAssociation.ChildEntity?.Container == newModel)
                            {
                                Association newAssociation = ShallowConvertToAssociation(oldCrossAssociation, newEntity, oldCrossAssociation.ChildEntity);
                                newModel.UnsafeAddAssociation(newAssociation);
                            }
                            else
                            {
                                CrossAssociation newAssociation = ShallowCopyCrossAssociation(oldCrossAssociation, newEntity, oldCrossAssociation.ChildEntity);
                                newModel.UnsafeAddCrossAssociation(newAssociation);
                            }
                        }
                    }
                    else if (oldAssociationContainer == newModel)
                    {
                        if (applyChanges)
                        {
                            oldAssociationContainer.UnsafeDeleteCrossAssociation(oldCrossAssociation);

                            Association newAssociation = ShallowConvertToAssociation(oldCrossAssociation, oldCrossAssociation.Parent, newEntity);
                            oldAssociationContainer.UnsafeAddAssociation(newAssociation);
                        }
                    }
                }
            }

            if (applyChanges)
            {
                // Renames are applied only after all structural changes are done, with the new
                // entity as the context.
                usagesProvider.ApplyRenames(newEntity, identifierRenames);
            }

            return identifierRenames;
        }

        /// <summary>
        /// The project and the old model are captured before MoveEntity runs, so the saves do not
        /// read oldEntity after it has been deleted from its model.
        /// </summary>
        public void MoveEntityAndSave(IEntity oldEntity, Core.IModule newModule)
        {
            IProject project = oldEntity.GetProject();
            IDomainModel oldModel = oldEntity.Container;
            IDomainModel newModel = newModule.DomainModel;
            MoveEntity(oldEntity, newModule, true);

            // Both units are saved because the move changes the source model as well as the target
            // model.
            storageUI.SaveUnit(project, newModel);
            storageUI.SaveUnit(project, oldModel);
        }

        /// <summary>
        /// Keeps the name, storage GUID and settings, but refers to the child only by identifier.
        /// The connection locations of the local association are not carried over, because this
        /// constructor takes none.
        /// </summary>
        private static CrossAssociation ShallowConvertToCrossAssociation(Association association, IEntity newParent, IEntity newChild)
        {
            return new CrossAssociation(
                newParent.Container,
                association.Name,
                association.DataStorageGuid,
                association.Type,
                association.Owner,
                association.DeleteBehavior,
                (Entity)newParent,
                association.Documentation,
                association.Source,
                association.ExportLevel,
                newChild.Identifier);
        }

        /// <summary>
        /// Rebuilds the association between the given entities in the parent's model and keeps both
        /// connection locations.
        /// </summary>
        private static Association ShallowCopyAssociation(Association association, IEntity newParent, IEntity newChild)
        {
            return new Association(newParent.Container,
                association.Name,
                association.DataStorageGuid,
                association.Type,
                association.Owner,
                association.DeleteBehavior,
                (Entity)newParent,
                association.Documentation,
                association.Source,
                association.ExportLevel,
                (Entity)newChild,
                association.ParentConnection,
                association.ChildConnection);
        }

        /// <summary>
        /// The cross association has no connection locations to copy, so both ends start at
        /// Location.Empty.
        /// </summary>
        private static Association ShallowConvertToAssociation(CrossAssociation crossAssociation, IEntity newParent, IEntity newChild)
        {
            return new Association(newParent.Container,
                crossAssociation.Name,
                crossAssociation.DataStorageGuid,
                crossAssociation.Type,
                crossAssociation.Owner,
                crossAssociation.DeleteBehavior,
                (Entity)newParent,
                crossAssociation.Documentation,
                crossAssociation.Source,
                crossAssociation.ExportLevel,
                (Entity)newChild,
                Location.Empty,
                Location.Empty);
        }

        /// <summary>
        /// Copies the association and re-targets it; newChild must not be null, because its
        /// Identifier is read.
        /// </summary>
        private static CrossAssociation ShallowCopyCrossAssociation(CrossAssociation crossAssociation, IEntity newParent, IEntity newChild)
        {
            return new CrossAssociation(newParent.Container,
                crossAssociation.Name,
                crossAssociation.DataStorageGuid,
                crossAssociation.Type,
                crossAssociation.Owner,
                crossAssociation.DeleteBehavior,
                (Entity)newParent,
                crossAssociation.Documentation,
                crossAssociation.Source,
                crossAssociation.ExportLevel,
                newChild.Identifier);
        }
    }
}
