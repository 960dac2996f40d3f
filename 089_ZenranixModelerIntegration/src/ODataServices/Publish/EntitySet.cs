/*
 * Models one published OData entity set as a document object inside a published OData service. It
 * holds the set's exposed names, the entity type it publishes, paging settings, and separate read,
 * insert, update and delete modes plus query options. The constructor that takes an entity type
 * derives defaults from the entity: a persistable entity gets count, top and skip support, while a
 * non-persistable one is switched to reading through a microflow. Check validates these settings
 * against the container's OData version and then hands off to each mode's own check. A factory
 * service creates entity sets, optionally wired to a read microflow, and lists the entity and
 * microflow ids a service uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// An entity set owned by a published OData service; every stored setting is kept in an
    /// UndoAware wrapper created with this object as its owner.
    /// </summary>
    [SelectableElement]
    [UIName("Published entity")]
    [ModelClass("ODataPublish", "EntitySet", SdkName = "ODataPublish$EntitySet", IndependentProperties = true)]
    public sealed class EntitySet : DocumentObject<PublishedODataService>, IDescribable, ICheckable
    {
        public const int SUMMARY_MAX_LENGTH = 120;

        public const string DEFAULT_EXPOSED_NAME = "";

        public const string DEFAULT_ALTERNATIVE_EXPOSED_NAME = "";

        public const bool DEFAULT_USE_PAGING = false;

        public const int DEFAULT_PAGE_SIZE = 10000;

        private readonly UndoAware<string> _exposedName;

        private readonly UndoAware<string> _alternativeExposedName;

        private readonly UndoAware<EntityType> _entityType;

        private readonly UndoAware<bool> _usePaging;

        private readonly UndoAware<int> _pageSize;

        private readonly UndoAware<ChangeMode> _updateMode;

        private readonly UndoAware<ChangeMode> _insertMode;

        private readonly UndoAware<ChangeMode> _deleteMode;

        private readonly UndoAware<ReadMode> _readMode;

        private readonly UndoAware<QueryOptions> _queryOptions;

        public EntitySet(PublishedODataService container)
            : base(container)
        {
            // Each wrapper starts at a default value. All three change modes begin as
            // ChangeNotSupported, so a fresh set is not insertable, updatable or deletable, and it
            // reads from its source.
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _alternativeExposedName = new UndoAware<string>(this, DEFAULT_ALTERNATIVE_EXPOSED_NAME);
            _entityType = new UndoAware<EntityType>(this, null);
            _usePaging = new UndoAware<bool>(this, DEFAULT_USE_PAGING);
            _pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);
            _updateMode = new UndoAware<ChangeMode>(this, new ChangeNotSupported(this));
            _insertMode = new UndoAware<ChangeMode>(this, new ChangeNotSupported(this));
            _deleteMode = new UndoAware<ChangeMode>(this, new ChangeNotSupported(this));
            _readMode = new UndoAware<ReadMode>(this, new ReadSource(this));
            _queryOptions = new UndoAware<QueryOptions>(this, new QueryOptions(this));
        }

        public EntitySet(PublishedODataService container, EntityType entityType)
            : this(container)
        {
            // Replaces the wrapper that the chained constructor created with a null entity type;
            // this is allowed because readonly fields may be assigned in any constructor.
            _entityType = new UndoAware<EntityType>(this, entityType);

            // entityType is dereferenced without a null check, so callers must pass one; if its
            // Entity is unresolved, query options and read mode keep their defaults.
            var entity = entityType.Entity;
            if (entity != null)
            {
                // All three options follow Persistable. A persistable entity gets count, $top and
                // $skip support; a non-persistable one gets none of them and also switches to a
                // microflow-based read mode.
                QueryOptions.Countable = entity.Persistable;
                QueryOptions.TopSupported = entity.Persistable;
                QueryOptions.SkipSupported = entity.Persistable;

                if (!entity.Persistable)
                {
                    ReadMode = new CallMicroflowToRead(this);
                }
            }

            // Names the set after the entity type's exposed name in plural form; if Option.From
            // yields nothing, ExposedName keeps its empty default.
            Option.From(entityType.ExposedName).Do(e => ExposedName = e.Pluralize());
        }

        public string ExampleUri(string applicationRootUrl)
        {
            // Appends the set's exposed name to the container's example URI for the given
            // application root.
            return UriUtil.Combine(new[] {Container.ExampleUri(applicationRootUrl), ExposedName});
        }

        public string ExampleAlternativeUri(string applicationRootUrl)
        {
            return UriUtil.Combine(new[] {Container.ExampleUri(applicationRootUrl), AlternativeExposedName});
        }

        /// <summary>
        /// Prefers the alternative name when it is non-empty. For example, ExposedName "Customers"
        /// with an empty alternative gives "Customers", while the alternative "clients" gives
        /// "clients".
        /// </summary>
        public string OpenApiPath => string.IsNullOrEmpty(AlternativeExposedName) ? ExposedName : AlternativeExposedName;

        /// <summary>
        /// A capability counts as supported whenever its mode is any ChangeMode other than
        /// ChangeNotSupported.
        /// </summary>
        public bool Insertable => !(InsertMode is ChangeNotSupported);

        public bool Updatable => !(UpdateMode is ChangeNotSupported);

        public bool Deletable => !(DeleteMode is ChangeNotSupported);

        [ModelProperty("ExposedName", RetentionType.OnlyIfNotEmpty, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        [ModelProperty("AlternativeExposedName", RetentionType.OnlyIfNotEmpty, SdkName = "alternativeExposedName")]
        public string AlternativeExposedName
        {
            get { return _alternativeExposedName.Value; }
            set { _alternativeExposedName.Value = value; }
        }

        [ModelProperty("EntityTypePointer", RetentionType.OnlyIfNotEmpty, SdkName = "entityType", StorageType = StorageType.SameModel)]
        public EntityType EntityType
        {
            get { return _entityType.Value; }
            set
            {
                // Null is rejected here, but the container-only constructor leaves the entity type
                // null, and Check and SupportsChangeSource dereference it.
                if (value == null) throw new ArgumentNullException(nameof(value));
                _entityType.Value = value;
            }
        }

        [ModelProperty("UsePaging", RetentionType.OnlyIfNotEmpty, SdkName = "usePaging")]
        public bool UsePaging
        {
            get { return _usePaging.Value; }
            set { _usePaging.Value = value; }
        }

        [ModelProperty("PageSize", RetentionType.OnlyIfNotEmpty, SdkName = "pageSize")]
        public int PageSize
        {
            get { return _pageSize.Value; }
            set { _pageSize.Value = value; }
        }

        [ModelProperty("UpdateMode", RetentionType.OnlyIfNotEmpty, SdkName = "updateMode")]
        public ChangeMode UpdateMode
        {
            get { return _updateMode.Value; }
            set
            {
                // The value is rejected before anything is stored, so a null never replaces the
                // current mode.
                if (value == null) throw new ArgumentNullException(nameof(value));
                _updateMode.Value = value;
                // Points the new mode back at this set after storing it; ReadMode and QueryOptions
                // do the same below.
                value.Container = this;
            }
        }

        [ModelProperty("InsertMode", RetentionType.OnlyIfNotEmpty, SdkName = "insertMode")]
        public ChangeMode InsertMode
        {
            get { return _insertMode.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _insertMode.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("DeleteMode", RetentionType.OnlyIfNotEmpty, SdkName = "deleteMode")]
        public ChangeMode DeleteMode
        {
            get { return _deleteMode.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _deleteMode.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("ReadMode", RetentionType.OnlyIfNotEmpty, SdkName = "readMode")]
        public ReadMode ReadMode
        {
            get { return _readMode.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _readMode.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("QueryOptions", RetentionType.OnlyIfNotEmpty, SdkName = "queryOptions")]
        public QueryOptions QueryOptions
        {
            get { return _queryOptions.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _queryOptions.Value = value;
                value.Container = this;
            }
        }

        public void Check(Modeler.Common.IProblems problems)
        {
            // When the entity cannot be resolved, nothing is reported at all, including name and
            // paging problems.
            if (EntityType.Entity == null) return;

            if (!EntityType.Entity.Persistable)
            {
                // Non-persistable entities get an error unless the service is OData 4, and that
                // error is attached to both this set and the entity.
                problems.AddErrorIfHasValue(ValidateMicroflowResolverWhenEntityIsNonPersistable()).At(this).At(EntityType.Entity);
            }

            // On OData 3, each write capability that is enabled adds its own error, and so does
            // any read mode other than ReadSource.
            if (Container.ODataVersion == PublishedODataVersion.OData3)
            {
                if (Updatable)
                    problems.AddError(ProblemDescriptions.CE0305__ONLY_ODATA_4_CAN_HAVE_UPDATABLE_ENTITIES).At(this);
                if (Insertable)
                    problems.AddError(ProblemDescriptions.CE0306__ONLY_ODATA_4_CAN_HAVE_INSERTABLE_ENTITIES).At(this);
                if (Deletable)
                    problems.AddError(ProblemDescriptions.CE0308__ONLY_ODATA_4_CAN_HAVE_DELETABLE_ENTITIES).At(this);

                if (!(ReadMode is ReadSource))
                    problems.AddError(ProblemDescriptions.CE7234__ONLY_ODATA_4_CAN_CALL_MICROFLOW_READABLE_ENTITIES).At(this);
            }

            problems.AddErrorIfHasValue(ValidateUsePaging()).At(this);

            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);

            // The alternative name is checked against the exposed name, and any error is attached
            // to the "Alternative name" property.
            problems.AddErrorIfHasValue(ODataValidation.ValidateAlternativeExposedName(AlternativeExposedName, ExposedName)).AtProperty(this, "Alternative name");

            // Each mode then validates itself; the change modes are told which capability they
            // represent.
            InsertMode.Check(problems, ChangeMode.Capability.Insert);
            ReadMode.Check(problems);
            UpdateMode.Check(problems, ChangeMode.Capability.Update);
            DeleteMode.Check(problems, ChangeMode.Capability.Delete);
        }

        public Result SupportsChangeSource
        {
            get
            {
                // Returns Success when the entity is unresolved. Otherwise the first matching
                // reason wins: a non-persistable view entity, for example, reports the view
                // reason. Failure messages are fragments that begin with a comma.
                var entity = EntityType.Entity;
                if (entity != null)
                {
                    if (entity.Source is OqlViewEntitySource)
                        return Result.Failure(", because this is a view entity");

                    if (!entity.Persistable)
                        return Result.Failure(", because this is a non-persistable entity");

                    if (entity.IsRemote)
                        return Result.Failure(", because this is an external entity");
                }

                return Result.Success();
            }
        }

        private Option<ProblemDescription> ValidateMicroflowResolverWhenEntityIsNonPersistable()
        {
            // Any version other than OData 4 gets the error, including OData 3.
            if (Container.ODataVersion != PublishedODataVersion.OData4)
            {
                return Option.Some(ProblemDescriptions.CE6008__PUBLISHING_NON_PERSISTABLE_ENTITIES_ONLY_SUPPORTED_FOR_ODATA_4);
            }

            return Option.None;
        }

        public Option<ProblemDescription> ValidateExposedName()
        {
            // The error message includes the identifier length limit for the container's OData
            // version, formatted as a string.
            if (!ODataValidation.IsValidIdentifier(ExposedName, Container.ODataVersion))
            {
                return Option.Some(
                   ProblemDescriptions.CE6522__EXPOSED_SET_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(
                      ODataValidation.IdentifierMaxLength(Container.ODataVersion).ToString()));
            }
            return Option.None;
        }

        public Option<ProblemDescription> ValidateUsePaging()
        {
            // Only OData 4 with paging turned on is checked, and only the first failure is
            // returned. For example, a microflow read mode without $top support reports only
            // CE7230.
            if (UsePaging && Container.ODataVersion == PublishedODataVersion.OData4)
            {
                if (!(ReadMode is ReadSource))
                {
                    return Option.Some(ProblemDescriptions.CE7230__DISABLE_SERVER_SIDE_PAGING_FOR_RESOLVER);
                }

                if (!QueryOptions.TopSupported)
                {
                    return Option.Some(ProblemDescriptions.CE7231__PAGING_WITHOUT_TOP);
                }

                if (!QueryOptions.SkipSupported)
                {
                    return Option.Some(ProblemDescriptions.CE7232__PAGING_WITHOUT_SKIP);
                }
            }

            return Option.None;
        }

        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            // Uses the entity type's description for the requested type, passing false as its
            // second argument.
            return EntityType.GetDescription(descriptionType, false);
        }

        public override string GetHelpPageName()
        {
            return "published-odata-entity";
        }
    }

    /// <summary>
    /// A service that creates entity sets and reports which entities and microflows a published
    /// service references.
    /// </summary>
    [Service]
    public class EntitySetFactory : IEntitySetFactory
    {
        public bool Supports(PublishedODataService service, IMicroflow microflow)
        {
            // Accepts only OData 4 services and microflows that return a list, and only if every
            // parameter type is one that CallMicroflowToRead allows. A microflow with no
            // parameters passes, because All returns true for an empty sequence.
            if (service.ODataVersion == PublishedODataVersion.OData4 && microflow.ReturnType.IsList)
            {
                return microflow.GetParameters().All(p => CallMicroflowToRead.AllowedParameterTypes.Contains(p.Type));
            }
            return false;
        }

        public IEnumerable<EntityIdentifier> UsedEntityIds(PublishedODataService service)
        {
            // Reads the ids from the service's entity types rather than from its entity sets.
            return service.EntityTypes.Select(r => r.EntityId);
        }

        public IEnumerable<MicroflowIdentifier> UsedMicroflowIds(PublishedODataService service)
        {
            // Sets that do not read through a microflow yield null and are dropped by
            // SelectNotNull.
            return service.EntitySets.SelectNotNull(r => (r.ReadMode as CallMicroflowToRead)?.MicroflowId);
        }

        public EntitySet Create(EntityType entityType)
        {
            // The entity type's container is used as the container for the new set.
            return new EntitySet(entityType.Container, entityType);
        }

        public EntitySet Create(EntityType entityType, IMicroflow microflow)
        {
            // The initializer runs after the constructor, so this microflow read mode replaces
            // whatever read mode the constructor chose. It is built with a null container, and the
            // ReadMode setter then attaches it to the new set.
            return new EntitySet(entityType.Container, entityType) { ReadMode = new CallMicroflowToRead(null, microflow.Identifier) };
        }
    }
}
