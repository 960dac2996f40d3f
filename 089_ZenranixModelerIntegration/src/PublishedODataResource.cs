/*
 * Models one resource of a published OData service: the entity it exposes, the name and path it
 * uses, its paging and documentation settings, and the data members generated for it. Each
 * editable setting sits in an undo-aware field. The container-only constructor creates all of
 * them, and the entity constructor chains to it before replacing the name and path and creating
 * the data entity. Choosing an entity, whether at construction or through the Entity setter,
 * resets the data entity's id, clears its members and refills them from
 * PublishedODataMemberFactory. Check reports a missing or non-persistable entity, duplicate
 * publication under PublishAssociations, and an invalid path, exposed name or summary.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "PublishedRestResourceImpl", SdkName = "Rest$PublishedRestResource")]
    [SelectableElement, UIName("OData resource")]
    public sealed class PublishedODataResource : PublishedResource, IPublishedResource, IHasPublicDocumentation
    {
        #region Constants

        /// <summary>
        /// ValidateSummary compares the summary's length against this value.
        /// </summary>
        public const int SUMMARY_MAX_LENGTH = 120;
        /// <summary>
        /// This value is the figure quoted in the exposed-name validation message.
        /// </summary>
        public const int PATH_MAX_LENGTH = 480;
        public const int EXPOSED_NAME_MAX_LENGTH = 480;

        public const string DEFAULT_PATH = "";
        public const string DEFAULT_EXPOSED_NAME = "";

        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";

        public const bool DEFAULT_USE_PAGING = false;
        public const int DEFAULT_PAGE_SIZE = 10_000;

        #endregion

        #region Fields

        /// <summary>
        /// Every persisted setting lives in an UndoAware wrapper tied to this resource. The
        /// properties below only read and write its Value.
        /// </summary>
        private readonly UndoAware<string> _path;
        private readonly UndoAware<string> _exposedName;
        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _description;
        private readonly UndoAware<bool> _usePaging;
        private readonly UndoAware<int> _pageSize;

        #endregion


        [ModelProperty("Path", RetentionType.OnlyInModel, SdkName = "path")]
        public string Path
        {
            get => _path.Value;
            set => _path.Value = value;
        }

        [ModelProperty("ExposedName", RetentionType.OnlyInModel, SdkName = "exposedName")]
        public string ExposedName
        {
            get => _exposedName.Value;
            set => _exposedName.Value = value;
        }

        /// <summary>
        /// Read-only, and recomputed from the service namespace and ExposedName on every access.
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.AddedAtSave, SdkName = "qualifiedName")]
        string QualifiedName => GetQualifiedName();

        [ModelProperty("HasChangedDate", RetentionType.AddedAtSave, SdkName = "hasChangedDate")]
        bool HasChangedDate => GetHasChangedDate();

        [ModelProperty("Summary", RetentionType.Execute, SdkName = "summary")]
        public string Summary
        {
            get => _summary.Value;
            set => _summary.Value = value;
        }

        [ModelProperty("Description", RetentionType.Execute, SdkName = "description")]
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        [ModelProperty("UsePaging", RetentionType.OnlyInModel, SdkName = "usePaging")]
        public bool UsePaging
        {
            get => _usePaging.Value;
            set => _usePaging.Value = value;
        }

        [ModelProperty("PageSize", RetentionType.OnlyInModel, SdkName = "pageSize")]
        public int PageSize
        {
            get => _pageSize.Value;
            set => _pageSize.Value = value;
        }

        /// <summary>
        /// The path starts as exposedName.Pluralize() rather than the name itself. DataEntity must
        /// exist before CreateDataMembers runs, because that method writes to it directly.
        /// </summary>
        public PublishedODataResource(PublishedODataService container, EntityIdentifier entityId, string exposedName)
            : this(container)
        {
            _exposedName = new UndoAware<string>(this, exposedName);
            _path = new UndoAware<string>(this, exposedName.Pluralize());
            DataEntity = new DataEntity(this, entityId);
            CreateDataMembers(entityId);
        }

        /// <summary>
        /// Assigning the entity that is already set does nothing, so existing members and name or
        /// path edits are kept. Any other value, null included, regenerates the members.
        /// </summary>
        public IEntity Entity
        {
            get => DataEntity.Entity;
            set
            {
                if (DataEntity.Entity == value)
                {
                    return;
                }

                SetEntity(value);
            }
        }

        /// <summary>
        /// The cast holds for containers passed in at construction, because both constructors
        /// accept only a PublishedODataService.
        /// </summary>
        public PublishedODataService ContainerService => (PublishedODataService)Container;

        [Pure]
        public string GetQualifiedName()
        {
            // Example: namespace Sales and exposed name Customer give Sales.Customer.
            return ContainerService.NamespaceName + "." + ExposedName;
        }

        public bool GetHasChangedDate()
        {
            return DataEntity.ChildMembers.Any(m => AttrUtil.IsChangedDateIdentifier(m.DataMemberId));
        }

        /// <summary>
        /// Appends this resource's Path to the service's example URI.
        /// </summary>
        public string ExampleUri => UriUtil.Combine(ContainerService.ExampleUri, Path);

        #region Implementation of IPublishedResource

        IDataEntity IPublishedResource.DataEntity => DataEntity;

        #endregion

        #region Logic

        /// <summary>
        /// For null, the data entity id becomes null and the members are cleared, while the name
        /// and path keep their current values. Otherwise, the name and path are overwritten from
        /// the entity before the members are rebuilt.
        /// </summary>
        private void SetEntity(IEntity entity)
        {
            if (entity == null)
            {
                CreateDataMembers(null);
                return;
            }
            ExposedName = entity.Name;
            Path = entity.Name.Pluralize();
            CreateDataMembers(entity.Identifier);
        }

        /// <summary>
        /// Clearing before refilling leaves the factory's already-present checks with nothing to
        /// match, so every member is generated again from scratch.
        /// </summary>
        private void CreateDataMembers(EntityIdentifier entityId)
        {
            DataEntity.EntityId = entityId;
            DataEntity.ChildMembers.Clear();
            AddAttributesAndAssociations(DataEntity);
        }

        private void AddAttributesAndAssociations(IDataEntity dataEntity)
        {
            // Tests the resource's own DataEntity, which is the same object CreateDataMembers
            // passes in. Without an entity nothing is added.
            if (DataEntity?.Entity == null)
            {
                return;
            }

            dataEntity.ChildMembers.AddRange(dataEntity.GetDataMembersToAdd());
        }

        #endregion

        public void Check(IProblems problems)
        {
            if (Entity == null)
            {
                problems.AddError(ProblemDescriptions.CE6012__PLEASE_SELECT_ENTITY).At(this).At(Entity);
            }
            else if (!Entity.Persistable)
            {
                problems.AddError(ProblemDescriptions.CE0303__NONPERSISTENT_ENTITY_CANNOT_BE_EXPOSED_THROUGH_REST_RESOURCE(Entity.FullName)).At(this).At(Entity);
            }

            if (ContainerService.PublishAssociations)
            {
                // Only resources before this one in the service list are compared. Among
                // duplicates, the first stays clear and each later one gets the error. Example: in
                // resources A, B, C where A and C publish the same entity, only C is reported.
                if (ContainerService.Resources.TakeWhile(r => r != this).Any(r => r.DataEntity.EntityId == DataEntity.EntityId))
                {
                    problems.AddError(ProblemDescriptions.CE0304__ENTITY_ALREADY_PUBLISHED_IN_THIS_SERVICE(DataEntity.EntityId.ToString())).At(this);
                }
            }

            // Each validator returns an optional problem, and only a present one becomes an error
            // located at this resource.
            problems.AddErrorIfHasValue(ValidatePath()).At(this);
            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
            problems.AddErrorIfHasValue(ValidateSummary()).At(this);
        }

        [Pure]
        public Option<ProblemDescription> ValidatePath()
        {
            // The path must pass the same simple-identifier check as the exposed name.
            if (!RestValidation.IsValidSimpleIdentifier(Path))
            {
                return Option.Some(ProblemDescriptions.CE6522__EXPOSED_SET_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH);
            }

            return Option.None;
        }

        [Pure]
        public Option<ProblemDescription> ValidateExposedName()
        {
            if (!RestValidation.IsValidSimpleIdentifier(ExposedName))
            {
                return Option.Some(ProblemDescriptions.CE6523__EXPOSED_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH(PATH_MAX_LENGTH.ToString()));
            }

            return Option.None;
        }

        [Pure]
        public Option<ProblemDescription> ValidateSummary()
        {
            // A null summary passes. Only lengths above 120 are reported, so exactly 120
            // characters is accepted.
            if (Summary != null && Summary.Length > SUMMARY_MAX_LENGTH)
            {
                return Option.Some(ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(SUMMARY_MAX_LENGTH.ToString()));
            }

            return Option.None;
        }

        public void CollectUsages(AddUsageCallback usages)
        {
        }

        public string GetCustomDescription(DescriptionType descriptionType)
        {
            // The Type description is the bare kind name. Every other kind adds the exposed name
            // in quotes, for example OData resource 'Customer'.
            switch (descriptionType)
            {
                case DescriptionType.Type:
                    return "OData resource";
                default:
                    return "OData resource '" + ExposedName + "'";
            }
        }

        /// <summary>
        /// Gives every UndoAware field its default from the constants above. DataEntity is not set
        /// here; the entity constructor sets it after chaining to this one.
        /// </summary>
        public PublishedODataResource(PublishedODataService container)
            : base(container)
        {
            _path = new UndoAware<string>(this, DEFAULT_PATH);
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            _usePaging = new UndoAware<bool>(this, DEFAULT_USE_PAGING);
            _pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);
        }

        #region Overrides

        /// <summary>
        /// Returns the fixed help page key for this kind of element.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "published-odata-resource";
        }

        #endregion
    }
}
