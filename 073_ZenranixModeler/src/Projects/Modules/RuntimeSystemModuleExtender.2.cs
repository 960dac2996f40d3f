/*
 * Adds runtime entities, attributes, indexes, associations, access rules and one enumeration to a
 * project's system module domain model. Extend creates a fresh internal helper for each call,
 * which holds the project, the system module and that module's domain model, and then runs a fixed
 * series of steps against them. Each step uses the creation helpers inherited from
 * SystemModuleExtender, passing a fixed identifier string for every element it creates. Some steps
 * look up or resolve existing FileDocument, Session, Image and XASInstance entities, so those must
 * already be present when Extend runs.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Merging;
using Zenranix.Modeler.Conversion;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Queries;
using Zenranix.Modeler.SetOrMeasurePlugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XmlSchemas;
using Zenranix.Modeler.VersionControl.Core;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.ModelSDK.Model;
using Zenranix.Modeler.Core;


namespace Zenranix.Modeler.Projects.Modules
{
    [Service]
    class RuntimeSystemModuleExtender : SystemModuleExtender, IRuntimeSystemModuleExtender
    {
        public void Extend(IProject project, IModule systemModule)
        {
            // A new helper per call means nothing is kept between calls on this service.
            var extender = new RuntimeSystemModuleExtenderInternal(project, systemModule);
            extender.ExtendDomainModel();
        }

        private class RuntimeSystemModuleExtenderInternal
        {
            private readonly IProject project;
            private readonly IDomainModel domainModel;
            private readonly IModule systemModule;

            public RuntimeSystemModuleExtenderInternal(IProject project, IModule systemModule)
            {
                this.project = project;
                this.systemModule = systemModule;
                // The domain model is captured once here, and every step below adds to this same
                // model instance.
                domainModel = systemModule.DomainModel;
            }
            
            public void ExtendDomainModel()
            {
                // FileDocument and Session are looked up with First, which throws
                // InvalidOperationException if the base system module lacks them, and this stops
                // the remaining steps.
                AddPrivateFileDocumentEntity();
                AddFileDocumentFileNameAndUUIDAttribute();
                AddAttributesToSessionEntity();
                AddThumbnailEntity();
                AddBackgroundJobEntity();
                AddAutoCommitEntryEntity();
                AddUnreferencedFileEntity();
                AddOfflineCreatedGuidsEntity();
                AddOfflineSynchronizationHistoryEntity();
                AddDataBrokerMetadataEntity();
            }
            
            private void AddPrivateFileDocumentEntity()
            {
                // Unlike most entities here, this one passes SystemModule.FileDocumentId as an
                // extra argument to AddEntity.
                var entity = AddEntity(domainModel, "PrivateFileDocument", "3b6f5ca3-28d6-4581-b26e-7ce5bd0e6eeb", SystemModule.FileDocumentId);
                AccessRule accessRule = CreateAccessRule(entity);
                // The access rule compares the System.owner reference with the [%CurrentUser%]
                // token, so each user's rule matches only the objects that user owns.
                accessRule.XPathConstraint = XPathConstraint.FromString("[System.owner='[%CurrentUser%]']");
                entity.AddAccessRule(accessRule);
            }

            private void AddFileDocumentFileNameAndUUIDAttribute()
            {
                var fileDocumentEntity = domainModel.Entities.First(e => e.Name == SystemModule.FileDocumentId.Name);
                AddAttribute(fileDocumentEntity, "__FileName__", new LongAttributeType(), "a02027b1-e24d-49fc-9b3f-ade644070879");
				// The UUID attribute is kept in a variable because the index below is built on it.
				var uuidAttr = AddAttribute(fileDocumentEntity, "__UUID__", new StringAttributeType(null, 36), "96445370-6fed-11e4-9803-0800200c9a66");
                AddIndex(fileDocumentEntity, "17f7461b-5b7c-494d-8fde-b531299c42b0", uuidAttr);
            }

            private void AddThumbnailEntity()
            {
                var thumbnail = AddEntity(domainModel, "Thumbnail", "4babd4c0-b903-4cb4-b1af-e59c4a5fcf3d", SystemModule.FileDocumentId);
                // The image side is resolved through the project, not the local domain model, and
                // both ends own this reference association.
                AddAssociation(domainModel, "Thumbnail_Image",
                    "3dbea779-c8af-467e-a957-140c313ac1b7", thumbnail,
                    project.Resolve(SystemModule.ImageId), AssociationType.Reference, AssociationOwner.Both);
            }

            private void AddAttributesToSessionEntity()
            {
                // Session is matched by the name part of SessionId, and the three new attributes
                // are added to that existing entity.
                var session = domainModel.Entities.First(e => e.Name == SystemModule.SessionId.Name);
			    AddAttribute(session, "LongLived", new BooleanAttributeType(), "875dc581-177c-457a-8406-814676ccdb05");
				AddAttribute(session, "ReadOnlyHashKey", new StringAttributeType(null, 36), "f1949c9c-7b28-11e6-8b77-86f30ca893d3");
				AddAttribute(session, "LastActionExecution", new DateTimeAttributeType(), "8b42eee4-92e5-4472-9f12-3a4e73291f2b");
            }

            private void AddBackgroundJobEntity()
            {
                // The entity name comes from SystemModule.BackgroundJobId, so other code can find
                // this entity through that id.
                var backgroundJob = AddEntity(domainModel, SystemModule.BackgroundJobId.Name, "660db38b-5ab4-4d15-b649-93a947ecea82");
                var jobId = AddAttribute(backgroundJob, "JobId", new LongAttributeType(), "97bcc327-4d2b-4a28-a57a-7e7437416bfe");
                AddAttribute(backgroundJob, "StartTime", new DateTimeAttributeType(), "d5aa1ceb-6dfe-457b-afb7-e969a814eafd");
                AddAttribute(backgroundJob, "EndTime", new DateTimeAttributeType(), "9c471b02-f266-4e27-9e2f-907d0fad6552");
                AddAttribute(backgroundJob, "Result", new StringAttributeType(null, 0), "c33867e7-7263-4ce6-826a-714e7493f07a");
                AddAttribute(backgroundJob, "Successful", new BooleanAttributeType(), "c56553ba-a3d4-4d9e-bc81-e61ee64da79b");
                var association = AddAssociation(domainModel, "BackgroundJob_Session",
                    "19892a2b-f17a-4c29-80c1-c81f8025b36c", backgroundJob,
                    project.Resolve(SystemModule.SessionId), AssociationType.Reference, AssociationOwner.Default);
                // The association is returned so its child-side delete behavior can be set to
                // DeleteMeAndReferences after it is created.
                association.DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteMeAndReferences;
                AddAssociation(domainModel, "BackgroundJob_XASInstance",
                    "fc3944c4-7a19-4a4d-9b0d-4a0c9d7aeb23", backgroundJob,
                    project.Resolve(SystemModule.XASInstanceId), AssociationType.Reference, AssociationOwner.Default);
                // The index covers only JobId, the attribute captured above.
                AddIndex(backgroundJob, "a5ff48ca-56d6-4f43-8e3a-7743fd025974", jobId);
            }

            private void AddDataBrokerMetadataEntity()
            {
                var entity = AddEntity(domainModel, "DataBrokerEntityMetadata", "df86cd1e-f9ac-42d4-bcd0-a185540a247a");
                AddAttribute(entity, "EntityId", new StringAttributeType(null, 36), "9898404a-0a0e-48c5-b223-49323db632b5");
                AddAttribute(entity, "MemberDetails", new StringAttributeType(null, 0), "0a53921a-933e-4272-99a3-d86715840c82");
            }

            private void AddAutoCommitEntryEntity()
            {
                // This entity and the UnreferencedFile, OfflineCreatedGuids and
                // OfflineSynchronizationHistory entities pass null and true as the last two
                // arguments to AddEntity, unlike the others.
                var autoCommitEntry = AddEntity(domainModel, SystemModule.AutoCommitEntryId.Name, "67c28960-7a7a-11e6-bdf4-0800200c9a66", null, true);
                var sessionId = AddAttribute(autoCommitEntry, "SessionId", new StringAttributeType(null, 36), "67c28961-7a7a-11e6-bdf4-0800200c9a66");
                var objectId = AddAttribute(autoCommitEntry, "ObjectId", new LongAttributeType(), "67c28962-7a7a-11e6-bdf4-0800200c9a66");
                // The compound index lists SessionId first and then ObjectId, in the order the
                // attributes are passed.
                AddIndex(autoCommitEntry, "67c28963-7a7a-11e6-bdf4-0800200c9a66", sessionId, objectId);
            }

            private void AddUnreferencedFileEntity()
            {
                // The enumeration and its values must exist before the State attribute, because
                // that attribute uses fileState.Identifier and defaults to the New value's name.
                var fileState = AddEnumeration(systemModule, "UnreferencedFileState");
                var newState = AddEnumerationValue(fileState, "New");
                AddEnumerationValue(fileState, "Obsolete");
                AddEnumerationValue(fileState, "Deleted");
                var unreferencedFileEntity = AddEntity(domainModel, "UnreferencedFile", "4e336d7d-71e8-41f4-9f07-8f0646543e81", null, true);
                AddAttribute(unreferencedFileEntity, "FileKey", new StringAttributeType(null, 36), "a7934e8b-3623-45c7-abf4-e8a1d93770a2");
                // Each UnreferencedFile therefore starts in state New until something sets it to
                // Obsolete or Deleted.
                AddAttribute(unreferencedFileEntity, "State", new EnumerationAttributeType(null, fileState.Identifier), "a7bd62b4-180e-4f89-8767-4df1817e5419")
                    .SetDefaultValue(newState.Name);
                AddAttribute(unreferencedFileEntity, "TransactionId", new StringAttributeType(null, 36), "752e783a-9db4-4825-a87c-7e143366bd85");
                AddAssociation(domainModel, "UnreferencedFile_XASInstance",
                    "1cbb5da6-dbb6-447a-8ea2-b193035320c7", unreferencedFileEntity,
                    project.Resolve(SystemModule.XASInstanceId),
                    AssociationType.Reference, AssociationOwner.Default);
            }

            private void AddOfflineCreatedGuidsEntity()
            {
                var offlineCreatedGuids = AddEntity(domainModel, "OfflineCreatedGuids", "89cea6a8-a2df-4925-85e4-2b0c447e98c3", null, true);
                var guidAttr = AddAttribute(offlineCreatedGuids, "Guid", new StringAttributeType(), "7919a281-0b72-4dc4-87e1-fffaced4c8d1");
                // A unique validation on Guid makes the model reject two rows with the same value.
                AddUniqueValidation(offlineCreatedGuids, guidAttr);
            }

            private void AddOfflineSynchronizationHistoryEntity()
            {
                var offlineSynchronizationHistory = AddEntity(domainModel, "OfflineSynchronizationHistory", "137064d4-4cf1-4a0b-92a5-a11b66360ff9", null, true);
                var syncIdAttr = AddAttribute(offlineSynchronizationHistory, "SyncId", new StringAttributeType(), "a91934fd-65f2-404e-bff8-7b370c20d687");
                AddUniqueValidation(offlineSynchronizationHistory, syncIdAttr);
                // SyncId gets both a unique validation and an index.
                AddIndex(offlineSynchronizationHistory, "7a35f5fa-69a5-42e6-842d-c5bf65735a0f", syncIdAttr);
            }
        }
    }
}
