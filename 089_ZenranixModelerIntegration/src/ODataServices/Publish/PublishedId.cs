/*
 * Models the system ID member of a published entity type. It is always an integer, never empty,
 * read-only, sortable and filterable, and only its inclusion in the key can be changed. Check
 * validates the exposed name first and stops there when the entity does not resolve. Otherwise it
 * raises errors for generalization, non-persistable entities and view entities, and a warning when
 * the service publishes associations. The container is an EntityType, whose own container is the
 * service.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [SelectableElement]
    [ModelClass("ODataPublish", "PublishedId", SdkName = "ODataPublish$PublishedId", IndependentProperties = true)]
    public sealed class PublishedId :
        PublishedMember,
        ICheckable
    {
        public const bool DEFAULT_IS_PART_OF_KEY = false;
        private readonly UndoAware<bool> _isPartOfKey;
        [ModelProperty("IsPartOfKey", RetentionType.Property, SdkName = "isPartOfKey")]
        public bool IsPartOfKey
        {
            get => _isPartOfKey.Value;
            set => _isPartOfKey.Value = value;
        }

        /// <summary>
        /// These overrides fix the member's behaviour. Only PartOfKey varies, because it follows
        /// the stored IsPartOfKey flag.
        /// </summary>
        public override bool PartOfKey => IsPartOfKey;
        public override DataType DataType => DataType.Integer;
        public override bool CanItBeEmpty => false;
        public override bool GetIsWritable() => false;
        public override bool IsSortable => true;
        public override bool IsFilterable => true;
        public override string DisplayName => "ID";
        /// <summary>
        /// The icon follows the key flag, so setting IsPartOfKey switches it to the key icon.
        /// </summary>
        public override Image EtoImage => IsPartOfKey ? EtoIcons.KeyAttribute : EtoIcons.Attribute;

        public void Check(IProblems problems)
        {
            CheckExposedName(problems);

            // Container is the published entity type, and its Container is the service that
            // supplies the generalization and association settings.
            var service = Container.Container;
            var entity = Container.Entity;

            // When the entity does not resolve, only the exposed-name check above has run.
            if (entity == null)
            {
                return;
            }

            // An error is raised only when the service uses generalization and the entity has one.
            if (service.UseGeneralization && entity.HasGeneralization)
            {
                problems
                    .AddError(ProblemDescriptions.CE6583__CANNOT_PUBLISH_ATTRIBUTE(DisplayName, entity.FullName))
                    .At(this);
            }

            if (!entity.Persistable)
            {
                problems
                    .AddError(ProblemDescriptions.CE6300__EXPOSING_OBJECT_ID_FOR_NPE_IS_NOT_ALLOWED(Container.GetQualifiedName()))
                    .At(this);
            }

            if (entity.IsViewEntity)
            {
                problems
                    .AddError(ProblemDescriptions.CE3596__PUBLISHING_OBJECT_VIEW_ENTITY_NOT_POSSIBLE)
                    .At(this);
            }

            // Publishing associations makes exposing the ID a warning rather than an error, and it
            // is added independently of the errors above.
            if (service.PublishAssociations)
            {
                problems
                    .AddWarning(ProblemDescriptions.CW6301__EXPOSING_OBJECT_ID_IS_NOT_RECOMMENDED(Container.GetQualifiedName()))
                    .At(this);
            }
        }

        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            return descriptionType == DescriptionType.Instance
                ? Localizations.I18n("System ID of entity {0}", Container.EntityId)
                : "System ID";
        }

        /// <summary>
        /// The key flag starts false, so a new ID is not part of the key until it is set.
        /// </summary>
        public PublishedId(EntityType container) : base(container)
        {
            _isPartOfKey = new UndoAware<bool>(this, DEFAULT_IS_PART_OF_KEY);
        }
    }
}
