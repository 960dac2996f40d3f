/*
 * Adds runtime-only entities, attributes, associations, indexes, access rules and one enumeration
 * to a project's system module. Extend builds a helper that captures the project, the system
 * module and its domain model, and ExtendDomainModel runs one step per addition using the
 * protected builders of SystemModuleExtender. Every storage GUID is a fixed literal, so each run
 * produces the same identifiers. Existing system entities are reached either by name in the system
 * domain model or through project.Resolve on a SystemModule identifier.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Linq;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Projects.Modules
{
    [Service]
    internal class RuntimeSystemModuleExtender : SystemModuleExtender, IRuntimeSystemModuleExtender
    {
        #region IRuntimeSystemModuleExtender Members

        public void Extend(IProject project, IModule systemModule)
        {
            // A new helper is built for each call, so no state carries over between projects or
            // calls.
            new RuntimeSystemModuleExtenderInternal(project, systemModule).ExtendDomainModel();
        }

        #endregion

        private class RuntimeSystemModuleExtenderInternal
        {
            private readonly IProject project;
            private readonly IDomainModel domainModel;
            private readonly IModule systemModule;

            public RuntimeSystemModuleExtenderInternal(IProject project, IModule systemModule)
            {
                this.project = project;
                this.systemModule = systemModule;
                this.domainModel = systemModule.DomainModel;
            }

            /// <summary>
            /// The steps only add objects. None uses an entity, attribute or enumeration created by
            /// another step, so their order affects only the order in which things are added.
            /// </summary>
            public void ExtendDomainModel()
            {
                AddPrivateFileDocumentEntity();
                AddFileDocumentFileNameAndUUIDAttribute();
                AddAttributesToSessionEntity();
                AddThumbnailEntity();
                AddBackgroundJobEntity();
                AddAutoCommitEntryEntity();
                AddUnreferencedFileEntity();
                AddOfflineCreatedGuidsEntity();
                AddOfflineSynchronizationHistoryEntity();
                AddChangeHashEntity();
            }

            private void AddPrivateFileDocumentEntity()
            {
                // PrivateFileDocument specialises the existing FileDocument entity and stores its
                // data under its own fixed GUID.
                Entity entity = AddEntity(this.domainModel, "PrivateFileDocument", "3b6f5ca3-28d6-4581-b26e-7ce5bd0e6eeb", SystemModule.FileDocumentId);

                // Limits the rule to objects whose System.owner is the current user; the rule
                // gives the UserModuleRoleId and AdministratorModuleRoleId roles read-only member
                // access and no create or delete.
                var constraint = XPathConstraint.FromString("[System.owner='[%CurrentUser%]']")!;
                AccessRule accessRule = CreateAccessRule(entity, allowCUD: false);
                accessRule.XPathConstraint = constraint;
                entity.AddAccessRule(accessRule);
            }

            private void AddFileDocumentFileNameAndUUIDAttribute()
            {
                // First throws InvalidOperationException if the domain model has no entity with
                // FileDocument's name.
                IEntity entity = domainModel.Entities.First((IEntity e) => e.Name == SystemModule.FileDocumentId.Name);
                AddAttribute(entity, "__FileName__", new LongAttributeType(null), "a02027b1-e24d-49fc-9b3f-ade644070879");
                // The UUID attribute is kept in a variable so the index below can cover it.
                Attr uuid = AddAttribute(entity, "__UUID__", new StringAttributeType(null, 36), "96445370-6fed-11e4-9803-0800200c9a66");
                AddIndex(entity, "17f7461b-5b7c-494d-8fde-b531299c42b0", uuid);
            }

            private void AddThumbnailEntity()
            {
                // Image is resolved through the project rather than searched by name; Thumbnail
                // specialises FileDocument and references Image with both sides as owner.
                IEntity child = project.Resolve<IEntity>(SystemModule.ImageId);
                Entity entity = AddEntity(domainModel, "Thumbnail", "4babd4c0-b903-4cb4-b1af-e59c4a5fcf3d", SystemModule.FileDocumentId);
                AddAssociation(domainModel, "Thumbnail_Image", "3dbea779-c8af-467e-a957-140c313ac1b7", entity, child, AssociationType.Reference, AssociationOwner.Both);
            }

            private void AddAttributesToSessionEntity()
            {
                // This uses the same lookup by name as for FileDocument; three attributes are
                // appended to the existing Session entity.
                IEntity entity = domainModel.Entities.First((IEntity e) => e.Name == SystemModule.SessionId.Name);
                AddAttribute(entity, "LongLived", new BooleanAttributeType(null), "875dc581-177c-457a-8406-814676ccdb05");
                AddAttribute(entity, "ReadOnlyHashKey", new StringAttributeType(null, 36), "f1949c9c-7b28-11e6-8b77-86f30ca893d3");
                AddAttribute(entity, "LastActionExecution", new DateTimeAttributeType(null), "8b42eee4-92e5-4472-9f12-3a4e73291f2b");
            }

            private void AddBackgroundJobEntity()
            {
                // Named from the BackgroundJob identifier so the new entity matches
                // SystemModule.BackgroundJobId, and no generalization is passed.
                Entity entity = AddEntity(domainModel, SystemModule.BackgroundJobId.Name, "660db38b-5ab4-4d15-b649-93a947ecea82", null);
                Attr attr = AddAttribute(entity, "JobId", new LongAttributeType(null), "97bcc327-4d2b-4a28-a57a-7e7437416bfe");
                AddAttribute(entity, "StartTime", new DateTimeAttributeType(null), "d5aa1ceb-6dfe-457b-afb7-e969a814eafd");
                AddAttribute(entity, "EndTime", new DateTimeAttributeType(null), "9c471b02-f266-4e27-9e2f-907d0fad6552");
                AddAttribute(entity, "Result", new StringAttributeType(null, 0), "c33867e7-7263-4ce6-826a-714e7493f07a");
                AddAttribute(entity, "Successful", new BooleanAttributeType(null), "c56553ba-a3d4-4d9e-bc81-e61ee64da79b");
                // This association uses DeleteMeAndReferences as its child delete behaviour
                // instead of the DeleteMeButKeepReferences default set by AddAssociation; the
                // XASInstance association below keeps both defaults.
                AddAssociation(domainModel, "BackgroundJob_Session", "19892a2b-f17a-4c29-80c1-c81f8025b36c", entity, project.Resolve<IEntity>(SystemModule.SessionId),
                                AssociationType.Reference, AssociationOwner.Default).DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteMeAndReferences;
                AddAssociation(domainModel, "BackgroundJob_XASInstance", "fc3944c4-7a19-4a4d-9b0d-4a0c9d7aeb23", entity, project.Resolve<IEntity>(SystemModule.XASInstanceId));
                // JobId, captured as attr above, gets its own single-attribute index.
                AddIndex(entity, "a5ff48ca-56d6-4f43-8e3a-7743fd025974", attr);
            }

            private void AddAutoCommitEntryEntity()
            {
                // hasCreatedDate switches on created-date storage, which depends on the null
                // generalization passed here.
                Entity entity = AddEntity(domainModel, SystemModule.AutoCommitEntryId.Name, "67c28960-7a7a-11e6-bdf4-0800200c9a66", null, hasCreatedDate: true);
                Attr attr = AddAttribute(entity, "SessionId", new StringAttributeType(null, 36), "67c28961-7a7a-11e6-bdf4-0800200c9a66");
                Attr attr2 = AddAttribute(entity, "ObjectId", new LongAttributeType(null), "67c28962-7a7a-11e6-bdf4-0800200c9a66");
                // One composite index is built over SessionId and ObjectId, given in that argument
                // order.
                AddIndex(entity, "67c28963-7a7a-11e6-bdf4-0800200c9a66", attr, attr2);
            }

            private void AddUnreferencedFileEntity()
            {
                // The enumeration goes into the system module itself, not into the domain model,
                // and because null captions are passed, its values get their names as captions.
                Enumeration state = AddEnumeration(systemModule, "UnreferencedFileState");
                EnumerationValue @new = AddEnumerationValue(state, "New", null);
                AddEnumerationValue(state, "Obsolete", null);
                AddEnumerationValue(state, "Deleted", null);
                Entity entity = AddEntity(domainModel, "UnreferencedFile", "4e336d7d-71e8-41f4-9f07-8f0646543e81", null, hasCreatedDate: true);
                AddAttribute(entity, "FileKey", new StringAttributeType(null, 36), "a7934e8b-3623-45c7-abf4-e8a1d93770a2");
                // Defaults State to the New value by its name.
                AddAttribute(entity, "State", new EnumerationAttributeType(null, state.Identifier), "a7bd62b4-180e-4f89-8767-4df1817e5419").SetDefaultValue(@new.Name);
                AddAttribute(entity, "TransactionId", new StringAttributeType(null, 36), "752e783a-9db4-4825-a87c-7e143366bd85");
                AddAssociation(domainModel, "UnreferencedFile_XASInstance", "1cbb5da6-dbb6-447a-8ea2-b193035320c7", entity, project.Resolve<IEntity>(SystemModule.XASInstanceId));
            }

            private void AddOfflineCreatedGuidsEntity()
            {
                Entity entity = AddEntity(domainModel, "OfflineCreatedGuids", "89cea6a8-a2df-4925-85e4-2b0c447e98c3", null, hasCreatedDate: true);

                Attr guidAttribute = AddAttribute(entity, "Guid", new StringAttributeType(null), "7919a281-0b72-4dc4-87e1-fffaced4c8d1");
                // A unique validation rule requires Guid values to be unique across objects of
                // this entity; no index is added for this attribute.
                AddUniqueValidation(entity, guidAttribute);
            }

            private void AddOfflineSynchronizationHistoryEntity()
            {
                Entity entity = AddEntity(domainModel, "OfflineSynchronizationHistory", "137064d4-4cf1-4a0b-92a5-a11b66360ff9", null, hasCreatedDate: true);

                Attr attrSyncId = AddAttribute(entity, "SyncId", new StringAttributeType(null), "a91934fd-65f2-404e-bff8-7b370c20d687");
                // SyncId gets both a unique validation and an index, unlike Guid in
                // OfflineCreatedGuids, which has only the validation.
                AddUniqueValidation(entity, attrSyncId);
                AddIndex(entity, "7a35f5fa-69a5-42e6-842d-c5bf65735a0f", attrSyncId);
            }

            private void AddChangeHashEntity()
            {
                Entity entity = AddEntity(domainModel, "ChangeHash", "24f72d72-3c66-46e4-a08b-09daf0f451d8", null, hasCreatedDate: true);

                AddAttribute(entity, "ObjectId", new LongAttributeType(null), "47b5e625-85c7-431f-8aaa-3d1e532287f9");
                AddAttribute(entity, "Attribute", new StringAttributeType(null), "28dc5eba-42c6-4602-ac97-35eda6b366b0");
                AddAttribute(entity, "Hash", new StringAttributeType(null), "a142f7d6-8ed6-4753-8706-d5938e9879aa");

                // As with BackgroundJob_Session, the child delete behaviour becomes
                // DeleteMeAndReferences after the association is created.
                AddAssociation(this.domainModel, "ChangeHash_Session", "1aa853ae-4871-4f54-9716-af1e36b6b031", entity,
                            this.project.Resolve<IEntity>(SystemModule.SessionId), AssociationType.Reference,
                            AssociationOwner.Default).DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteMeAndReferences;
            }
        }
    }
}
