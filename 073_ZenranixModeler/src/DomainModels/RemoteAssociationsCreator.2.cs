/*
 * Adds associations from a remote schema to an entity whose source is a RemoteEntitySource. Both
 * public entry points run one pipeline: resolve the source document, list the schema associations
 * that touch the entity and are not yet present, pass them through a selection function, then
 * create each chosen association. Entities missing on the other side are created when needed, laid
 * out together, and connections of same-module associations are adjusted. The interactive path
 * lets the user choose through the UI and allows new entities. The automatic path takes every
 * association but keeps only enabled ones that need no new entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    internal class RemoteAssociationsCreator : IRemoteAssociationsCreator
    {
        private readonly IRemoteAssociationsCreatorUI remoteAssociationsCreatorUI;

        private readonly IAssociationLayouter associationLayouter;
        public RemoteAssociationsCreator(IRemoteAssociationsCreatorUI remoteAssociationsCreatorUI, IAssociationLayouter associationLayouter)
        {
            this.remoteAssociationsCreatorUI = remoteAssociationsCreatorUI;
            this.associationLayouter = associationLayouter;
        }

        public IEnumerable<AbstractAssociation> SelectAndAddRemoteAssociations(IEntity entity)
        {
            // A cancelled or null UI result becomes an empty list, so nothing is added.
            return this.AddRemoteAssociations(entity, (IEnumerable<RemoteAssociationInfo> infos) =>
            {
                SelectorResult<IList<RemoteAssociationInfo>> selectSchemaAssociations = this.remoteAssociationsCreatorUI.SelectSchemaAssociations(infos);
                if (selectSchemaAssociations.HasValue && selectSchemaAssociations.Value != null)
                {
                    return selectSchemaAssociations.Value;
                }
                IList<RemoteAssociationInfo> result = new List<RemoteAssociationInfo>();
                return result;
            }, true);
        }

        public void AddAllRemoteAssociations(IEntity entity)
        {
            // The result is discarded; with createEntities false, SelectAssociations drops infos
            // that are disabled or would add an entity.
            this.AddRemoteAssociations(entity, (IEnumerable<RemoteAssociationInfo> infos) => infos, false);
        }

        private IEnumerable<AbstractAssociation> AddRemoteAssociations(IEntity entity, Func<IEnumerable<RemoteAssociationInfo>, IEnumerable<RemoteAssociationInfo>> selectFunc, bool createEntities)
        {
            List<AbstractAssociation> addedAssociations = new List<AbstractAssociation>();
            RemoteEntitySource remoteEntitySource = entity.Source as RemoteEntitySource;
            // An entity without a remote source gets an empty list and nothing is changed.
            if (remoteEntitySource == null)
            {
                return addedAssociations;
            }
            INamedDocumentIdentifier documentId = remoteEntitySource.DocumentId;
            // Direct cast: a resolved document must be a RemoteEntitySourceDocument; a null result
            // returns an empty list.
            RemoteEntitySourceDocument remoteEntitySourceDocument = (RemoteEntitySourceDocument)documentId.ResolveAsDocument(entity);
            if (remoteEntitySourceDocument == null)
            {
                return addedAssociations;
            }
            IEnumerable<RemoteAssociationInfo> selectedAssociations = RemoteAssociationsCreator.SelectAssociations(RemoteAssociationsCreator.GetAvailableAssociations(entity, documentId, remoteEntitySourceDocument), selectFunc, createEntities);
            // Materialized once so that the selection function's output is enumerated only once.
            List<RemoteAssociationInfo> selectedList = selectedAssociations.ToList<RemoteAssociationInfo>();
            if (!selectedList.Any<RemoteAssociationInfo>())
            {
                return addedAssociations;
            }
            IDomainModel containerAsDomainModel = entity.Container;
            // Tracks entities created during this run. If schema associations A and B both point
            // to a schema entity X that has no entity yet, A creates X and B finds it here instead
            // of creating a second one.
            List<IEntity> autoCreatedEntities = new List<IEntity>();
            foreach (RemoteAssociationInfo remoteAssociationInfo in selectedList)
            {
                if (remoteAssociationInfo.OtherEntity == null)
                {
                    // Looks up an entity created earlier in this loop by its schema entity
                    // reference; it stays null if none matches, and AddAssociation then creates
                    // one.
                    remoteAssociationInfo.OtherEntity = autoCreatedEntities.FirstOrDefault((IEntity e) => ((RemoteEntitySource)e.Source).SchemaEntity == remoteAssociationInfo.OtherSchemaEntity);
                }
                var association = RemoteAssociationsCreator.AddAssociation(remoteAssociationInfo, containerAsDomainModel, remoteEntitySourceDocument, entity);
                addedAssociations.Add(association.association);
                if (association.entity != null)
                {
                    autoCreatedEntities.Add(association.entity);
                }
            }
            // Layout is run only when this run created entities, and covers only those entities.
            if (autoCreatedEntities.Any<IEntity>())
            {
                EntityLayouter entityLayouter = new EntityLayouter(containerAsDomainModel, new HashSet<IEntity>(autoCreatedEntities), autoCreatedEntities);
                entityLayouter.Layout();
            }
            // OfType keeps plain Association objects only, so cross-module associations are not
            // adjusted.
            associationLayouter.AdjustConnectionsForAutoGeneratedAssociations(addedAssociations.OfType<Association>());
            return addedAssociations;
        }

        private static IEnumerable<RemoteAssociationInfo> GetAvailableAssociations(IEntity entity, INamedDocumentIdentifier sourceDocumentId, RemoteEntitySourceDocument sourceDocument)
        {
            List<RemoteAssociationInfo> availableAssociations = new List<RemoteAssociationInfo>();
            // Remote IDs of the remote-to-remote associations the entity already has; schema
            // associations with these IDs are left out below.
            IEnumerable<string> existingAssociationIds = from a in entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false)
                                                         where a.IsRemoteToRemote
                                                         select ((RemoteAssociationSource)a.Source).RemoteId;
            // Keeps the schema associations in which the entity's schema entity is parent or
            // child.
            IEnumerable<Zenranix.Modeler.Integration.DataContract.Schema.IAssociation> schemaAssociations = from a in sourceDocument.Schema.Associations
                                                                                                           where (a.Parent == entity.SchemaEntity || a.Child == entity.SchemaEntity) && !existingAssociationIds.Contains(a.Id)
                                                                                                           select a;
            // Loads all project entities once for matching inside the loop.
            List<IEntity> allEntities = entity.GetProject().GetAllStorageObjects<IEntity>().ToList<IEntity>();
            foreach (Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation in schemaAssociations)
            {
                // Picks the opposite end; for a self-association, where parent and child are both
                // this entity, the child is chosen.
                Zenranix.Modeler.Integration.DataContract.Schema.IEntity otherSchemaEntity = schemaAssociation.Parent == entity.SchemaEntity ? schemaAssociation.Child : schemaAssociation.Parent;
                // A match must come from the same source document and have the same schema entity
                // ID as the other end.
                List<IEntity> matchingEntities = (from e in allEntities
                                                  where e.Source is RemoteEntitySource a && sourceDocumentId.Equals(a.DocumentId) && e.SchemaEntity?.Id == otherSchemaEntity?.Id
                                                  select e).ToList<IEntity>();
                IEntity entityFromOtherSchemaEntity = matchingEntities.SingleOrDefaultSafe<IEntity>();
                // A new entity is planned only when no entity matches and the other schema entity
                // exists and is supported.
                bool willAddEntity = entityFromOtherSchemaEntity == null && matchingEntities.Count == 0 && otherSchemaEntity != null && otherSchemaEntity.PlatformSupport.IsSupported;
                string schemaEntityName = otherSchemaEntity?.Name;
                string errorMsg = RemoteAssociationsCreator.Validate(schemaAssociation, otherSchemaEntity, matchingEntities, entity, entityFromOtherSchemaEntity);
                bool isValid = string.IsNullOrEmpty(errorMsg);
                // For a valid association the message field carries a note that the other entity
                // will be created.
                if (isValid && willAddEntity)
                {
                    errorMsg = otherSchemaEntity.Name + " will be added to your domain model.";
                }
                availableAssociations.Add(new RemoteAssociationInfo(schemaAssociation, entityFromOtherSchemaEntity, otherSchemaEntity, willAddEntity, schemaEntityName, isValid, errorMsg));
            }
            return availableAssociations;
        }

        /// <summary>
        /// Returns the first failure message or null. The order is: association unsupported, no
        /// entity on the other end, other entity unsupported, more than one matching entity, and a
        /// child-side request across modules.
        /// </summary>
        private static string Validate(Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation, Zenranix.Modeler.Integration.DataContract.Schema.IEntity otherSchemaEntity, List<IEntity> otherEntities, IEntity entity, IEntity otherEntity)
        {
            if (!schemaAssociation.PlatformSupport.IsSupported)
            {
                return "The association " + schemaAssociation.Name + " is not supported." + Environment.NewLine + EnumerableUtil.NewlineSeparated(schemaAssociation.PlatformSupport.Reasons.Select((Reason reason) => reason.Description));
            }
            if (otherSchemaEntity == null)
            {
                return "This association does not point to an entity.";
            }
            if (!otherSchemaEntity.PlatformSupport.IsSupported)
            {
                return "This association points to entity " + otherSchemaEntity.Name + " which is not supported." + Environment.NewLine + EnumerableUtil.NewlineSeparated(otherSchemaEntity.PlatformSupport.Reasons.Select((Reason reason) => reason.Description));
            }
            if (otherEntities.Count > 1)
            {
                return "Entity " + otherSchemaEntity.Name + " has consistency errors. Resolve them first before adding an association.";
            }
            // When this entity is the child and the parent entity lives in another module, the
            // association must be added from the parent's side.
            if (entity.SchemaEntity == schemaAssociation.Child && otherEntity != null && ((IDocumentObject)entity).GetModule() != ((IDocumentObject)otherEntity).GetModule())
            {
                return "This association has to be added through the entity " + otherEntity.Name + " in module " + ((IDocumentObject)otherEntity).GetModule().Name + ".";
            }
            return null;
        }

        private static IEnumerable<RemoteAssociationInfo> SelectAssociations(IEnumerable<RemoteAssociationInfo> availableAssociations, Func<IEnumerable<RemoteAssociationInfo>, IEnumerable<RemoteAssociationInfo>> selectFunc, bool createEntities)
        {
            // With createEntities true the selection result is used as it is, including infos that
            // will create entities.
            List<RemoteAssociationInfo> selectedAssociations = selectFunc(availableAssociations).ToList<RemoteAssociationInfo>();
            if (!createEntities)
            {
                selectedAssociations = (from info in selectedAssociations
                                        where info.IsEnabled && !info.WillAddEntity
                                        select info).ToList<RemoteAssociationInfo>();
            }
            return selectedAssociations;
        }

        /// <summary>
        /// Returns the new association and the entity created for it, or null when an existing
        /// entity was used.
        /// </summary>
        private static (AbstractAssociation association, IEntity entity) AddAssociation(RemoteAssociationInfo info, IDomainModel domainModel, RemoteEntitySourceDocument remoteEntitySourceDocument, IEntity entity)
        {
            IEntity createdEntity = null;
            IEntity otherEntity = info.OtherEntity;
            if (otherEntity == null)
            {
                otherEntity = SchemaHelpers.CreateEntity(info.OtherSchemaEntity, domainModel, remoteEntitySourceDocument);
                domainModel.AddEntity(otherEntity);
                createdEntity = otherEntity;
            }
            Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation = info.SchemaAssociation;
            IEntity parentEntity;
            IEntity childEntity;
            // Orientation follows the schema: when this entity is the schema parent it becomes the
            // parent, otherwise the other entity does.
            if (!(schemaAssociation.Parent == entity.SchemaEntity))
            {
                parentEntity = otherEntity;
                childEntity = entity;
            }
            else
            {
                parentEntity = entity;
                childEntity = otherEntity;
            }
            // The schema name has invalid characters replaced and is then made unique within the
            // domain model.
            string associationName = domainModel.UniqueAssociationName(NameUtil.ReplaceInvalidChars(schemaAssociation.Name, true), false);
            AbstractAssociation association;
            // Entities in the same module get an Association; entities in different modules get a
            // CrossAssociation, each added through its own domain model method.
            if (entity.GetModule() == otherEntity.GetModule())
            {
                association = RemoteAssociationsCreator.CreateAssociation(schemaAssociation, parentEntity, childEntity, associationName);
                domainModel.AddAssociation((Association)association);
            }
            else
            {
                association = RemoteAssociationsCreator.CreateCrossAssociation(schemaAssociation, parentEntity, childEntity, associationName);
                domainModel.AddCrossAssociation((CrossAssociation)association);
            }
            // Set after the association is added, taking the remote association source that the
            // document gives for this schema association.
            association.Source = remoteEntitySourceDocument.GetRemoteAssociationSource(schemaAssociation);
            return (association, createdEntity);
        }

        private static Association CreateAssociation(Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation, IEntity parentEntity, IEntity childEntity, string name)
        {
            // Created in the parent's domain model, with both deletion behaviours set to
            // DeleteMeButKeepReferences, empty locations and empty documentation.
            return new Association(parentEntity.Container, Guid.NewGuid(), name, parentEntity, childEntity, SchemaHelpers.ToDomainModelType(schemaAssociation.Type), SchemaHelpers.ToDomainModelType(schemaAssociation.Owner), DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, Location.Empty, Location.Empty, string.Empty);
        }

        private static CrossAssociation CreateCrossAssociation(Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation, IEntity parentEntity, IEntity childEntity, string name)
        {
            // Same settings as CreateAssociation, but with no location arguments.
            return new CrossAssociation(parentEntity.Container, Guid.NewGuid(), name, parentEntity, childEntity, SchemaHelpers.ToDomainModelType(schemaAssociation.Type), SchemaHelpers.ToDomainModelType(schemaAssociation.Owner), DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, string.Empty);
        }
    }
}
