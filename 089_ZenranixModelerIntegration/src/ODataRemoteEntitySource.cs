using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System;
using System.Collections.Generic;
using System.Linq;
using IEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The remote entity source identifies its remote entity.
    /// </summary>
    [ModelClass("Rest", "ODataRemoteEntitySource", SdkName = "Rest$ODataRemoteEntitySource", IndependentProperties = true)]
    public sealed class ODataRemoteEntitySource : QueryBasedRemoteEntitySource, IODataEntitySource, ICheckable, IHasUsages
    {
        #region Default values

        /// <summary>
        /// The default value of the "entity_type_name" model property
        /// </summary>
        public const string DEFAULT_ENTITY_TYPE_NAME = "";

        /// <summary>
        /// The default value of the "entity_set_name" model property
        /// </summary>
        public const string DEFAULT_ENTITY_SET_NAME = "";

        /// <summary>
        /// The default value of the "countable" model property
        /// </summary>
        public const bool DEFAULT_COUNTABLE = true;

        /// <summary>
        /// The default value of the "creatable" model property
        /// </summary>
        public const bool DEFAULT_CREATABLE = false;

        /// <summary>
        /// The default value of the "deletable" model property
        /// </summary>
        public const bool DEFAULT_DELETABLE = false;

        /// <summary>
        /// The default value of the "top_supported" model property
        /// </summary>
        public const bool DEFAULT_TOP_SUPPORTED = true;

        /// <summary>
        /// The default value of the "skip_supported" model property
        /// </summary>
        public const bool DEFAULT_SKIP_SUPPORTED = true;

        /// <summary>
        /// The default value of the "create_change_locally" model property
        /// </summary>
        public const bool DEFAULT_CREATE_CHANGE_LOCALLY = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the container constructor first, because that constructor creates the
        /// undo-aware fields every setter below writes to.
        /// </summary>
        public ODataRemoteEntitySource(DomainModels.IEntity container, DataContract.Schema.IEntity schemaEntity, ConsumedODataServiceIdentifier serviceIdentifier) : this(container)
        {
            EntityTypeName = schemaEntity.Name;
            SourceDocumentId = serviceIdentifier;
            // An entity type without an entity set stores the option's default here, and
            // GetProblems then reports an empty entity set.
            EntitySetName = schemaEntity.EntitySet.ValueOrDefault();
            // The Key setter points the new key's Container back at this source.
            Key = schemaEntity.CreateKey();
            Countable = schemaEntity.Countable;
            Creatable = schemaEntity.Creatable;
            Deletable = schemaEntity.Deletable;
            TopSupported = schemaEntity.TopSupported;
            SkipSupported = schemaEntity.SkipSupported;

        }

        #endregion

        /// <inheritdoc />
        public override INamedDocumentIdentifier DocumentId => SourceDocumentId;

        /// <summary>
        /// Resolved again on every access and never cached; may be null when the identifier does
        /// not resolve.
        /// </summary>
        public ConsumedODataService ConsumedODataService => SourceDocumentId.Resolve(this);

        /// <summary>
        /// Matches on RemoteId, built from both EntitySetName and EntityTypeName, so renaming
        /// either one breaks the link until both match the schema again. Null when the service, its
        /// schema or a match is missing; among duplicates the first match wins.
        /// </summary>
        public override DataContract.Schema.IEntity SchemaEntity => ConsumedODataService?.Schema?.Entities.FirstOrDefault(e => e.RemoteIdentifier == RemoteId);

        /// <summary>
        /// Falls back to the type name when the set name is null or empty.
        /// </summary>
        public override string DisplayName =>
            !string.IsNullOrEmpty(EntitySetName)
                ? EntitySetName
                : EntityTypeName;

        /// <summary>
        /// Empty, not null, when the schema entity cannot be found.
        /// </summary>
        public override IEnumerable<IAttribute> SchemaAttributes => SchemaEntity?.Attributes ?? Enumerable.Empty<IAttribute>();

        DomainModels.IEntity IODataEntitySource.Container => Container;

        public override MappedValue AttributeValue(IAttribute schemaAttribute, Attr attribute)
        {
            return ODataMappedValue.From(schemaAttribute, attribute);
        }

        /// <summary>
        /// Creatable comes from the stored flag, while updatable comes from the live schema.
        /// </summary>
        public override bool CanBeSent => IsCreatable || IsUpdatable;

        public override bool IsCountable => Countable;

        public override bool IsCreatable => Creatable;

        /// <summary>
        /// Derived from the schema rather than from a stored flag, so it is false whenever the
        /// schema entity cannot be found.
        /// </summary>
        public override bool IsUpdatable => SchemaAttributes.Any(attr => attr.Updatable);

        public override bool AllowCreateChangeLocally => CreateChangeLocally;

        /// <summary>
        /// Always present, so callers can always toggle CreateChangeLocally.
        /// </summary>
        public override Option<Action<bool>> SetAllowCreateChangeLocally => Option.From<Action<bool>>(v => CreateChangeLocally = v);

        /// <summary>
        /// Null when no key is stored.
        /// </summary>
        public override EntityKey GetKey() => Key?.EntityKey;

        public override bool IsDeletable => Deletable;

        /// <summary>
        /// A missing key counts as filterable, and so does a key with no parts, since All over an
        /// empty sequence is true.
        /// </summary>
        public override bool IsFilterableByIdentifier => Key is null || Key.Parts.All(p => p.Filterable);

        public override bool IsTopSupported => TopSupported;

        public override bool IsSkipSupported => SkipSupported;

        public override RemoteId RemoteId => RemoteId.Create(EntitySetName, EntityTypeName);

        public override string GetRemoteName() =>
            EntityTypeName;

        /// <summary>
        /// Null when there is no identifier.
        /// </summary>
        protected override string GetSourceDocumentName() => SourceDocumentId?.ToString();

        protected override string GetSourceType() => "odata";

        public override ElementDocumentation GetDocumentation() =>
            SchemaEntity?.Documentation ?? ElementDocumentation.Empty;

        /// <summary>
        /// Yields only the service problem when the service check fails; the entity-set and schema
        /// checks run only once the service check passes. The sequence is lazy, so every
        /// enumeration repeats the service check and the schema resolution.
        /// </summary>
        public IEnumerable<Problem> GetProblems()
        {
            if (ODataEntitySourceExtensions.CheckService(this).TryGetValue(out var problem))
            {
                yield return problem;
            }
            else
            {
                // Does not end the check; the schema lookup below still runs and may add a second
                // error.
                if (string.IsNullOrEmpty(EntitySetName))
                {
                    yield return (Problem)new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6659__ENTITY_SET_CANNOT_BE_EMPTY(Container.Name)).At(Container);
                }

                if (SchemaEntity is null)
                {
                    // No entity matched by RemoteId, which combines set name and type name.
                    // Entities with the same type name and no entity set are searched instead.
                    // Exactly one such entity offers a quick fix that makes the container
                    // non-readable against it, while zero or several fall through to the generic
                    // missing-entity error.
                    var schemaEntities = ConsumedODataService
                        ?.Schema?.Entities.Where(e => e.Name == EntityTypeName && e.EntitySet.IsNone())
                        .ToList() ?? new List<IEntity>();

                    if (schemaEntities.Count == 1)
                    {
                        var newSchemaEntity = schemaEntities.First();
                        yield return (Problem)new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6662__ENTITY_SET_NOT_FOUND(EntitySetName)).At(Container).At(ConsumedODataService).AddTasks(
                            this.UpdateAction("capability 'Readable'", () => Container.MakeNonReadable(SourceDocumentId, newSchemaEntity)));
                    }
                    else
                    {
                        yield return (Problem)new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6611__CONSUMED_SERVICE_DOES_NOT_CONTAIN_SPECIFIED_VIRTUAL_ENTITY(Container.Name, SourceDocumentId?.Name)).At(Container).At(ConsumedODataService);
                    }
                }
            }
        }

        public void Check(IProblems problems)
        {
            // Runs before GetProblems and does not depend on it, so an empty key is reported even
            // when the service cannot be resolved. A key with zero parts counts as empty.
            if (Key is null || !Key.Parts.Any())
                problems.AddError(ProblemDescriptions.CE6010__KEY_CANNOT_BE_EMPTY).At(Container);

            // Built once so the lazy sequence is not run twice, once to report and once to test
            // for emptiness.
            var existingProblems = GetProblems().ToList();
            existingProblems.ForEach(problems.AddProblem);
            // Key and capability checks need a resolved SchemaEntity, so they are skipped while
            // any service or mapping problem exists. The attribute and association checks below
            // always run.
            if (!existingProblems.Any())
            {
                this.CheckKey(problems);
                CheckCapabilities(problems);
            }

            CheckForUnsupportedAttributes(problems);
            CheckForUnsupportedAssociations(problems);
        }

        private void CheckForUnsupportedAttributes(IProblems problems)
        {
            // Attributes with a null value are reported too, because the type test is false for
            // null.
            foreach (var attribute in Container.Attributes.Where(attribute => !(attribute.Value is ODataMappedValue)))
            {
                problems.AddError(ProblemDescriptions.CE6612__ATTRIBUTE_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_VALUE(attribute.Name, EntityTypeName)).At(attribute);
            }
        }

        private void CheckForUnsupportedAssociations(IProblems problems)
        {
            // Every association, in both directions.
            foreach (var association in Container.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All).Where(HasUnsupportedSource))
            {
                problems.AddError(ProblemDescriptions.CE6613__ASSOCIATION_OF_VIRTUAL_ENTITY_HAS_NO_MAPPED_NAVIGATION(association.Name, EntityTypeName)).At(association);
            }
        }
        #region CheckCapabilities

        /// <summary>
        /// Each capability is compared on its own and gets its own error and quick fix. A quick fix
        /// reads SchemaEntity when it runs, not when the problem was reported. Message arguments
        /// give the schema value first and the stored value second, e.g. "True" then "False" when
        /// the service is countable but the model says it is not.
        /// </summary>
        private void CheckCapabilities(IProblems problems)
        {
            if (SchemaEntity is null)
                return;

            if (Countable != SchemaEntity.Countable)
            {
                problems
                    .AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
                        Container.Name,
                        "Countable",
                        SchemaEntity.Countable.ToString(),
                        Countable.ToString()))
                    .At(Container)
                    .AddTasks(this.UpdateAction("capability 'Countable'", () => Countable = SchemaEntity.Countable));
            }

            if (Creatable != SchemaEntity.Creatable)
            {
                problems
                    .AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
                        Container.Name,
                        "Creatable",
                        SchemaEntity.Creatable.ToString(),
                        Creatable.ToString()))
                    .At(Container)
                    .AddTasks(this.UpdateAction("capability 'Creatable'", () => Creatable = SchemaEntity.Creatable));
            }

            if (Deletable != SchemaEntity.Deletable)
            {
                problems
                    .AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
                        Container.Name,
                        "Deletable",
                        SchemaEntity.Deletable.ToString(),
                        Deletable.ToString()))
                    .At(Container)
                    .AddTasks(this.UpdateAction("capability 'Deletable'", () => Deletable = SchemaEntity.Deletable));
            }

            if (TopSupported != SchemaEntity.TopSupported)
            {
                problems
                    .AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
                        Container.Name,
                        "supports $top",
                        SchemaEntity.TopSupported.ToString(),
                        TopSupported.ToString()))
                    .At(Container)
                    .AddTasks(this.UpdateAction("capability 'supports $top'", () => TopSupported = SchemaEntity.TopSupported));
            }

            if (SkipSupported != SchemaEntity.SkipSupported)
            {
                problems
                    .AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
                        Container.Name,
                        "supports $skip",
                        SchemaEntity.SkipSupported.ToString(),
                        SkipSupported.ToString()))
                    .At(Container)
                    .AddTasks(this.UpdateAction("capability 'supports $skip'", () => SkipSupported = SchemaEntity.SkipSupported));
            }
        }

        public override bool HasCapabilities => true;

        #endregion

        /// <summary>
        /// Falls back to "odata4" when there is no identifier or it does not resolve.
        /// </summary>
        public override string AnalyticsDescription =>
            SourceDocumentId?.Resolve(this)?.GetContractType() ?? "odata4";

        #region Model properties

        /// <summary>
        /// The reference to the document containing the external service description.
        /// Using this reference pattern, the reference to the remote entity in the remote source cannot be broken anymore.
        /// </summary>
        [ModelProperty("SourceDocument", RetentionType.NameOnly, SdkName = "sourceDocument", Optional = true)]
        public ConsumedODataServiceIdentifier SourceDocumentId
        {
            get => _sourceDocumentId.Value;
            set => _sourceDocumentId.Value = value;
        }

        /// <summary>
        /// The name of the remote OData entity exposed by the consumed service. This can be the same name as the Name property in case
        /// the remote OData service was not available at the moment of creation.
        /// </summary>
        [ModelProperty("RemoteName", RetentionType.NameOnly, SdkName = "entityTypeName")]
        public string EntityTypeName
        {
            get => _entityTypeName.Value;
            set => _entityTypeName.Value = value;
        }

        /// <summary>
        /// The name of the entity set which is to be used to retrieve the objects.
        /// This parameter can only contain a plain text, no variable to make it entity set configurable by the microflow is supported.
        /// </summary>
        [ModelProperty("EntitySet", RetentionType.NameOnly, SdkName = "entitySetName")]
        public string EntitySetName
        {
            get => _entitySetName.Value;
            set => _entitySetName.Value = value;
        }

        /// <summary>
        /// This property maintains the key stored in the remote service. The mapping of this information is handled by the
        /// ODataKey class.
        /// </summary>
        [ModelProperty("Key", RetentionType.NameOnly, SdkName = "key", IsPublic = true, Optional = true)]
        public ODataKey Key
        {
            get => _key.Value;
            set
            {
                _key.Value = value;
                // A null key is stored without setting any container.
                if (value is not null)
                    value.Container = this;
            }
        }

        [ModelProperty("Countable", RetentionType.NameOnly, SdkName = "countable", IsPublic = true)]
        public bool Countable
        {
            get => _countable.Value;
            set => _countable.Value = value;
        }

        [ModelProperty("Creatable", RetentionType.Full, SdkName = "creatable")]
        public bool Creatable
        {
            get => _creatable.Value;
            set => _creatable.Value = value;
        }

        [ModelProperty("Deletable", RetentionType.Full, SdkName = "deletable")]
        public bool Deletable
        {
            get => _deletable.Value;
            set => _deletable.Value = value;
        }

        [ModelProperty("TopSupported", RetentionType.NameOnly, SdkName = "topSupported")]
        public bool TopSupported
        {
            get => _topSupported.Value;
            set => _topSupported.Value = value;
        }

        [ModelProperty("SkipSupported", RetentionType.NameOnly, SdkName = "skipSupported")]
        public bool SkipSupported
        {
            get => _skipSupported.Value;
            set => _skipSupported.Value = value;
        }

        [ModelProperty("CreateChangeLocally", RetentionType.Full, SdkName = "createChangeLocally")]
        public bool CreateChangeLocally
        {
            get => _createChangeLocally.Value;
            set => _createChangeLocally.Value = value;
        }

        #endregion

        #region Variables

        /// <summary>
        /// The reference to the document containing the external service description.
        /// Using this reference pattern, the reference to the remote entity in the remote source cannot be broken anymore.
        /// </summary>
        private readonly UndoAware<ConsumedODataServiceIdentifier> _sourceDocumentId;

        /// <summary>
        /// The name of the remote OData entity exposed by the consumed service. This can be the same name as the Name property in case
        /// the remote OData service was not available at the moment of creation.
        /// </summary>
        private readonly UndoAware<string> _entityTypeName;

        /// <summary>
        /// The name of the entity set which is to be used to retrieve the objects.
        /// This parameter can only contain a plain text, no variable to make it entity set configurable by the microflow is supported.
        /// </summary>
        private readonly UndoAware<string> _entitySetName;

        /// <inheritdoc cref="Key"/>
        private readonly UndoAware<ODataKey> _key;

        /// <inheritdoc cref="Countable"/>
        private readonly UndoAware<bool> _countable;

        /// <inheritdoc cref="Creatable"/>
        private readonly UndoAware<bool> _creatable;

        /// <inheritdoc cref="Deletable"/>
        private readonly UndoAware<bool> _deletable;

        /// <inheritdoc cref="TopSupported"/>
        private readonly UndoAware<bool> _topSupported;

        /// <inheritdoc cref="SkipSupported"/>
        private readonly UndoAware<bool> _skipSupported;

        /// <inheritdoc cref="CreateChangeLocally"/>
        private readonly UndoAware<bool> _createChangeLocally;

        #endregion

        /// <summary>
        /// Defaults: Countable, TopSupported and SkipSupported start true; Creatable, Deletable and
        /// CreateChangeLocally start false; the names start empty; the identifier and the key start
        /// null.
        /// </summary>
        public ODataRemoteEntitySource(DomainModels.IEntity container)
            : base(container)
        {
            _sourceDocumentId = new UndoAware<ConsumedODataServiceIdentifier>(this, null, false);
            _entityTypeName = new UndoAware<string>(this, DEFAULT_ENTITY_TYPE_NAME, false);
            _entitySetName = new UndoAware<string>(this, DEFAULT_ENTITY_SET_NAME, false);
            _key = new UndoAware<ODataKey>(this, null, false);
            _countable = new UndoAware<bool>(this, DEFAULT_COUNTABLE, false);
            _creatable = new UndoAware<bool>(this, DEFAULT_CREATABLE, false);
            _deletable = new UndoAware<bool>(this, DEFAULT_DELETABLE, false);
            _topSupported = new UndoAware<bool>(this, DEFAULT_TOP_SUPPORTED, false);
            _skipSupported = new UndoAware<bool>(this, DEFAULT_SKIP_SUPPORTED, false);
            _createChangeLocally = new UndoAware<bool>(this, DEFAULT_CREATE_CHANGE_LOCALLY, false);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, SourceDocumentId, "Source document");
        }

        internal static bool HasUnsupportedSource(DomainModels.IAssociation association)
        {
            // Associations without a source are not reported; only a source of another kind counts
            // as unsupported.
            return association.Source is not null && !(association.Source is ODataRemoteAssociationSource);
        }
    }
}
