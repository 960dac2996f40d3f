/*
 * Rebuilds each old published OData service, in modules of any type, as a new
 * PublishedODataService with entity sets, published microflows and enumerations, and swaps it into
 * the same container. The top Convert streams old services through the service-level Convert and
 * hands each new service to FixIDs. The overloads beneath copy field by field, passing the new
 * parent object down so children are created under it. Old resources become an EntityType wrapped
 * in an EntitySet, and old data members, change modes, read modes and query options map to their
 * new counterparts.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    // This conversion replaces the PublishedODataService, PublishedODataResource and PublishedODataMicroflow documents
    // with new documents: PublishedODataService, EntitySet and PublishedMicroflow.
    public class ConvertNewNamespace : OneTimeConversionBase
    {
        public override string Name => "ConvertNewNamespace";

        public override void Convert(IProject project)
        {
            // Select is lazy, so ForEach converts each old service and gives it to FixIDs one at a
            // time as it pulls it.
            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.All)
                    .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true))
                    .Select(Convert),
                FixIDs);
        }

        private static PublishedODataService Convert(OldPublishedODataService old)
        {
            // The old ID is copied so the replacement document keeps the same identity.
            var service = new PublishedODataService(old.Container, old.OldServiceName)
            {
                ID = old.ID,
                Name = old.Name,
                Documentation = old.Documentation,
                Excluded = old.Excluded,
                NamespaceName = old.OldNamespaceName,
                Path = old.OldPath,
                ServiceName = old.OldServiceName,
                PublishAssociations = old.OldPublishAssociations,
                Version = old.OldVersion,
                AuthenticationMicroflowId = old.OldAuthenticationMicroflowId,
                Summary = old.OldSummary,
                Description = old.OldDescription,
                ReplaceIllegalChars = old.OldReplaceIllegalChars,
                UseGeneralization = old.OldUseGeneralization,
                ODataVersion = (PublishedODataVersion)old.OldODataVersion
            };

            // Children are built before the old document is removed, as every overload reads from
            // the old object graph.
            service.AddEntitySets(old.OldResourcesStorage.Select(r => Convert(r, service)).ToArray());
            service.AddMicroflows(old.OldMicroflowsStorage.Select(m => Convert(m, service)).ToArray());

            // Cleared first so the list ends up holding just the converted old enumerations.
            service.Enumerations.Clear();
            service.Enumerations.AddRange(old.OldEnumerations.Select(e => Convert(e, service)));

            // Same here: only the old authentication types remain after this.
            service.AuthenticationTypes.Clear();
            service.AuthenticationTypes.AddRange(old.OldAuthenticationTypes);

            service.AllowedRoleIds.AddRange(old.OldAllowedRoleIds);

            // Removal and addition use the old document's container, which is also the one the new
            // service was constructed with.
            old.Container.RemoveDocument(old);
            old.Container.AddDocument(service);

            return service;
        }
        /// <summary>
        /// Makes one EntitySet per old resource: the entity type takes the old exposed name, while
        /// the set's exposed name comes from the old path.
        /// </summary>
        private static EntitySet Convert(OldPublishedODataResource old, PublishedODataService container)
        {
            var entityType = new EntityType(container)
            {
                ExposedName = old.OldExposedName,
                EntityId = old.DataEntity.EntityId,
                Summary = old.OldSummary,
                Description = old.OldDescription
            };
            // Every child member is cast to DataMember; members that match none of the three known
            // kinds become null and are dropped by WhereNotNull.
            entityType.ChildMembers.AddRange(old.DataEntity.ChildMembers.Cast<DataMember>().Select(m => Convert(m, entityType)).WhereNotNull());

            return new EntitySet(container)
            {
                ExposedName = old.OldPath,
                EntityType = entityType,
                UsePaging = old.OldUsePaging,
                PageSize = old.OldPageSize,
                UpdateMode = Convert(old.OldUpdateMode),
                InsertMode = Convert(old.OldInsertMode),
                DeleteMode = Convert(old.OldDeleteMode),
                ReadMode = Convert(old.OldReadMode),
                QueryOptions = Convert(old.OldQueryOptions)
            };
        }

        /// <summary>
        /// Type patterns are tried top to bottom, so a member is handled by the first branch whose
        /// type it is; anything else, including null, gives null.
        /// </summary>
        private static PublishedMember Convert(DataMember dataMember, EntityType container) =>
            dataMember switch
            {
                DataAttribute dataAttribute => ConvertDataAttribute(dataAttribute, container),
                DataAssociation dataAssociation => ConvertDataAssociation(dataAssociation, container),
                SystemIdDataAttribute systemIdDataAttribute => ConvertSystemIdDataAttribute(systemIdDataAttribute, container),
                _ => null
            };

        /// <summary>
        /// Nillable becomes CanBeEmpty and key becomes IsPartOfKey; the other fields copy straight
        /// across.
        /// </summary>
        private static PublishedAttribute ConvertDataAttribute(DataAttribute old, EntityType container) =>
            new PublishedAttribute(container)
            {
                ExposedName = old.ExposedName,
                Summary = old.Summary,
                Description = old.Description,
                AttributeId = old.AttributeId,
                CanBeEmpty = old.IsNillable,
                IsPartOfKey = old.IsKey,
                Filterable = old.Filterable,
                Sortable = old.Sortable,
                EnumerationAsString = old.EnumerationAsString
            };

        private static PublishedAssociationEnd ConvertDataAssociation(DataAssociation old, EntityType container) =>
            new PublishedAssociationEnd(container)
            {
                ExposedName = old.ExposedName,
                Summary = old.Summary,
                Description = old.Description,
                AssociationId = old.AssociationId,
                EntityId = old.EntityId,
                CanBeEmpty = old.IsNillable,
                ExposedAssociationName = old.ExposedAssociationName
            };

        /// <summary>
        /// The system ID carries only names, docs and the key flag; it has no attribute reference
        /// to copy.
        /// </summary>
        private static PublishedId ConvertSystemIdDataAttribute(SystemIdDataAttribute old, EntityType container) =>
            new PublishedId(container)
            {
                ExposedName = old.ExposedName,
                Summary = old.Summary,
                Description = old.Description,
                IsPartOfKey = old.IsKey
            };
        /// <summary>
        /// Change modes are created with a null parent. A microflow-driven mode keeps its microflow
        /// ID, not-supported stays not supported, and any other value, null included, becomes
        /// ChangeSource.
        /// </summary>
        private static ChangeMode Convert(OldChangeMode old) =>
            old switch
            {
                OldCallMicroflowToChange oldCallMicroflowToChange => new CallMicroflowToChange(null) { MicroflowId = oldCallMicroflowToChange.OldMicroflowId },
                OldChangeNotSupported => new ChangeNotSupported(null),
                _ => new ChangeSource(null)
            };

        /// <summary>
        /// Same shape for reads: only a microflow read survives as such; anything else, null
        /// included, becomes ReadSource.
        /// </summary>
        private static ReadMode Convert(OldReadMode old) =>
            old switch
            {
                OldCallMicroflowToRead oldCallMicroflowToRead => new CallMicroflowToRead(null) { MicroflowId = oldCallMicroflowToRead.OldMicroflowId },
                _ => new ReadSource(null)
            };

        /// <summary>
        /// Copies the count, top and skip flags into a new QueryOptions with a null parent.
        /// </summary>
        private static QueryOptions Convert(OldQueryOptions old) =>
            new QueryOptions(null)
            {
                Countable = old.OldCountable,
                TopSupported = old.OldTopSupported,
                SkipSupported = old.OldSkipSupported
            };

        /// <summary>
        /// A missing stored return type yields DataType.Void; parameters are built with the new
        /// microflow as their parent.
        /// </summary>
        private static PublishedMicroflow Convert(OldPublishedODataMicroflow old, PublishedODataService container)
        {
            var publishedMicroflow = new PublishedMicroflow(container)
            {
                ExposedName = old.OldExposedName,
                Summary = old.OldSummary,
                Description = old.OldDescription,
                MicroflowId = old.OldMicroflowId,
                ReturnType = old.OldReturnTypeStorage?.ToDataType() ?? Common.DataType.Void
            };

            publishedMicroflow.AddParameters(old.OldParametersStorage.Select(p => Convert(p, publishedMicroflow)));

            return publishedMicroflow;
        }

        /// <summary>
        /// Same fallback: a parameter with no stored data type gets DataType.Void.
        /// </summary>
        private static PublishedMicroflowParameter Convert(OldPublishedODataMicroflowParameter old, PublishedMicroflow container) =>
            new PublishedMicroflowParameter(container)
            {
                ExposedName = old.OldExposedName,
                MicroflowParameterId = old.OldMicroflowParameterId,
                DataType = old.OldDataTypeStorage?.ToDataType() ?? Common.DataType.Void,
                CanBeEmpty = old.OldCanBeEmpty,
                Summary = old.OldSummary,
                Description = old.OldDescription
            };

        /// <summary>
        /// Values are converted with the new enumeration as their parent, so the whole tree points
        /// at new objects.
        /// </summary>
        private static PublishedEnumeration Convert(OldPublishedODataEnumeration old, PublishedODataService container)
        {
            var publishedEnumeration = new PublishedEnumeration(container)
            {
                ExposedName = old.OldExposedName,
                EnumerationId = old.OldEnumerationId,
                Summary = old.OldSummary,
                Description = old.OldDescription
            };

            publishedEnumeration.Values.AddRange(old.OldValues.Select(v => Convert(v, publishedEnumeration)));

            return publishedEnumeration;
        }

        private static PublishedEnumerationValue Convert(OldPublishedODataEnumerationValue old, PublishedEnumeration container) =>
            new PublishedEnumerationValue(container)
            {
                ExposedName = old.OldExposedName,
                EnumerationValueId = old.OldEnumerationValueId,
                Summary = old.OldSummary,
                Description = old.OldDescription
            };
    }
}
