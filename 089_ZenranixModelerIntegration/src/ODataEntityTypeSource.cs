/*
 * Points a domain entity at an entity type of a consumed OData service, identified by the
 * service's identifier and the type's name. The matching schema entity is found by name in the
 * resolved service schema, and documentation and attributes are read through it. Validation runs
 * in a set order: first the service, then schema entities with that name that carry an entity set,
 * then whether the named type exists at all. The key is checked only when none of these produced a
 * problem.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using IEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;
using IAttribute = Zenranix.Modeler.Integration.DataContract.Schema.IAttribute;
using DomainEntity = Zenranix.Modeler.DomainModels.IEntity;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "ODataEntityTypeSource", SdkName = "Rest$ODataEntityTypeSource")]
    public sealed class ODataEntityTypeSource : RemoteEntitySource, IODataEntitySource
    {
        /// <summary>
        /// An empty type name matches no schema entity until one is set.
        /// </summary>
        public const string DEFAULT_ENTITY_TYPE_NAME = "";

        private readonly UndoAware<ConsumedODataServiceIdentifier> _sourceDocumentId;
        private readonly UndoAware<string> _entityTypeName;
        private readonly UndoAware<ODataKey> _key;

        /// <summary>
        /// The source's document is the consumed OData service itself.
        /// </summary>
        public override INamedDocumentIdentifier DocumentId {
            get { return SourceDocumentId; }
        }

        public override string GetRemoteName() {
            return EntityTypeName;
        }

        public ConsumedODataService ConsumedODataService {
            get { return SourceDocumentId.Resolve(this); }
        }

        /// <summary>
        /// Looks the type up by EntityTypeName in the resolved service's schema; this gives null
        /// when the service or schema is unresolved or no entity has that name.
        /// </summary>
        public override IEntity SchemaEntity => this.ConsumedODataService?.Schema?.Entities.SingleOrDefaultSafe(entity => entity.Name == this.EntityTypeName);
        /// <summary>
        /// Both fall back to empty values, so callers need not test for a missing schema entity.
        /// </summary>
        public override ElementDocumentation GetDocumentation() => this.SchemaEntity?.Documentation ?? ElementDocumentation.Empty;
        public override IEnumerable<IAttribute> SchemaAttributes => this.SchemaEntity?.Attributes ?? Enumerable.Empty<IAttribute>();

        DomainEntity IODataEntitySource.Container => this.Container;

        /// <summary>
        /// Chains to the SDK constructor so the undo-aware fields exist before the type name,
        /// service and key taken from the schema entity are assigned.
        /// </summary>
        public ODataEntityTypeSource(DomainEntity container, IEntity schemaEntity, ConsumedODataServiceIdentifier serviceIdentifier) : this(container) {
            this.EntityTypeName = schemaEntity.Name;
            this.SourceDocumentId = serviceIdentifier;
            this.Key = schemaEntity.CreateKey();
        }

        public override RemoteId RemoteId {
            get { return RemoteId.CreateWithTypeNameOnly(EntityTypeName); }
        }

        public override string DisplayName {
            get { return this.EntityTypeName; }
        }

        /// <summary>
        /// The create, delete and local-change capabilities are fixed, not read from the schema.
        /// </summary>
        public override bool IsCreatable {
            get { return true; }
        }

        public override bool IsDeletable {
            get { return true; }
        }

        public override bool AllowCreateChangeLocally {
            get { return true; }
        }

        /// <summary>
        /// Null when no key has been set.
        /// </summary>
        public override EntityKey GetKey() {
            return this.Key?.EntityKey;
        }

        protected override string GetSourceDocumentName() {
            return this.SourceDocumentId?.ToString();
        }

        protected override string GetSourceType() {
            return "odata";
        }

        public override MappedValue AttributeValue(IAttribute schemaAttribute, Attr attribute) {
            return ODataMappedValue.From(schemaAttribute, attribute);
        }

        /// <summary>
        /// Yields at most one problem in most cases and stops early. A service problem is returned
        /// alone. Otherwise each schema entity with this type name that also has an entity set is
        /// collected into a single error. That error gets one task per such entity, which calls
        /// MakeReadable on the container entity. For example, a type with entity set "Orders" gives
        /// the task "to read from 'Orders'". Only when no such entity exists is the missing-type
        /// warning considered.
        /// </summary>
        public IEnumerable<Problem> GetProblems() {
            if (this.CheckService().TryGetValue(out var problem)) {
                yield return problem;
                yield break;
            }

            // An unresolved service or schema gives an empty list, so that check is skipped.
            var missingEntitySetEntities = this.ConsumedODataService?.Schema?.Entities
                .Where(e => e.Name == this.EntityTypeName && e.EntitySet.HasValue)
                .ToList() ?? new List<IEntity>();

            if (missingEntitySetEntities.Count > 0) {
                var p = new Problem(ProblemSeverity.Error,
                    ProblemDescriptions.CE6650__ENTITY_TYPE_HAS_ENTITY_SET(Container.Name));
                p.At(Container).At(ConsumedODataService);
                missingEntitySetEntities.ForEach(schemaEntity => {
                    p.AddTasks(this.UpdateAction($"to read from '{schemaEntity.EntitySet.Value}'",
                        () => Container.MakeReadable(this.SourceDocumentId, schemaEntity), false));
                });

                yield return p;
                yield break;
            }

            if (this.SchemaEntity == null) {
                var p = new Problem(ProblemSeverity.Warning, ProblemDescriptions.CE6611__CONSUMED_SERVICE_DOES_NOT_CONTAIN_SPECIFIED_VIRTUAL_ENTITY(Container.Name, this.ConsumedODataService.Name));
                p.At(Container).At(this.ConsumedODataService);
                yield return p;
            }
        }

        public void Check(IProblems problems) {
            // The problems are materialized once, so the same list is both added and tested for
            // emptiness.
            var problemsList = GetProblems().ToList();

            problems.AddProblems(problemsList);

            if (!problemsList.Any()) {
                this.CheckKey(problems);
            }
        }

        public override string AnalyticsDescription {
            get { return "odata4 non-persistable"; }
        }

        /// <summary>
        ///     Do not use, for ModelSDK only
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ODataEntityTypeSource(DomainEntity container) : base(container) {
            // SDK-only defaults: no service, empty type name, no key.
            this._sourceDocumentId = new UndoAware<ConsumedODataServiceIdentifier>(this, null);
            this._entityTypeName = new UndoAware<string>(this, DEFAULT_ENTITY_TYPE_NAME);
            this._key = new UndoAware<ODataKey>(this, null);
        }

        [ModelProperty("SourceDocument", RetentionType.StoreAndCopy, SdkName = "sourceDocument", Optional = true)]
        public ConsumedODataServiceIdentifier SourceDocumentId {
            get {
                return _sourceDocumentId.Value;
            }
            set {
                _sourceDocumentId.Value = value;
            }
        }

        [ModelProperty("EntityTypeName", RetentionType.StoreAndCopy, SdkName = "entityTypeName")]
        public string EntityTypeName {
            get {
                return _entityTypeName.Value;
            }
            set {
                _entityTypeName.Value = value;
            }
        }

        [ModelProperty("Key", RetentionType.StoreAndCopy, SdkName = "key", IsPublic = true, Optional = true)]
        public ODataKey Key {
            get {
                return _key.Value;
            }
            set {
                _key.Value = value;
                // The key gets a back-reference to this source; assigning null only clears the
                // field.
                if (value != null) value.Container = this;
            }
        }

        /// <summary>
        /// Records the consumed service as a usage named "Source document".
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage) {
            addUsage.Invoke(this, this.SourceDocumentId, "Source document");
        }
    }
}
