/*
 * Abstract base for a member published on an entity type, holding three undo-aware strings
 * (exposed name, summary, description) that start empty, while subclasses supply key membership,
 * data type, emptiness, display name and image. Writability comes from GetIsWritable, which the
 * private IsWritable model property reads on each access, so overriding that method changes the
 * derived stored value. Subclasses call CheckExposedName from their own checks; it takes the OData
 * version from the entity type's container and reports errors into the problem list it is given.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [ModelClass("ODataPublish", "PublishedMember", SdkName = "ODataPublish$PublishedMember", IndependentProperties = true)]
    public abstract class PublishedMember : DocumentObject<EntityType>, IHasPublicDocumentation
    {
        public const string DEFAULT_EXPOSED_NAME = "";
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";

        private readonly UndoAware<string> _exposedName;
        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _description;

        public abstract bool PartOfKey { get; }

        public abstract DataType DataType { get; }

        public abstract bool CanItBeEmpty { get; }

        public abstract string DisplayName { get; }

        public abstract Eto.Drawing.Image EtoImage { get; }

        /// <summary>
        /// Returns false unless a subclass overrides it; IsWritable below exposes the result as a
        /// model property.
        /// </summary>
        public virtual bool GetIsWritable() { return false; }

        /// <summary>
        /// Get-only auto-properties with no initializer, so both are false unless a subclass
        /// overrides them.
        /// </summary>
        public virtual bool IsSortable { get; }

        public virtual bool IsFilterable { get; }

        /// <summary>
        /// Defaults to the text form of DataType; subclasses may override it with a friendlier
        /// label.
        /// </summary>
        public virtual string DisplayType { get { return DataType.ToString(); } }

        public virtual LocalizableString WarningMessage { get { return LocalizableString.Empty; } }

        /// <summary>
        /// Runs two independent checks, and both can fire. The first requires a valid identifier
        /// for the service's OData version, with the message quoting that version's maximum length.
        /// The second rejects a name equal to the entity type's own ExposedName, marking both
        /// properties. Because the comparison uses ==, it is ordinal and case-sensitive, so an
        /// entity named "Order" with a member named "order" passes it.
        /// </summary>
        protected void CheckExposedName(IProblems problems)
        {
            if (!ODataValidation.IsValidIdentifier(this.ExposedName, Container.Container.ODataVersion))
            {
                problems.AddError(ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(
                        ODataValidation.IdentifierMaxLength(Container.Container.ODataVersion).ToString()))
                    .At(this);
            }
            if (Container.ExposedName == this.ExposedName)
            {
                problems.AddError(ProblemDescriptions.CE6964__EXPOSED_NAME_CANNOT_BE_THE_SAME)
                    .AtProperty(this, "ExposedName").AtProperty(Container, "ExposedName");
            }
        }

        /// <summary>
        /// Every undo-aware field is bound to this object and starts from its DEFAULT_ constant, so
        /// a new member has empty names and text until set.
        /// </summary>
        protected PublishedMember(EntityType container) : base(container)
        {
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMember.ExposedName.
        /// </summary>
        [ModelProperty("ExposedName", RetentionType.Independent, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        /// <summary>
        /// Has no setter and no backing field: every read calls GetIsWritable, so the value always
        /// follows the subclass's current answer.
        /// </summary>
        [ModelProperty("IsWritable", RetentionType.DerivedAndIndependent, SdkName = "isWritable")]
        private bool IsWritable
        {
            get { return GetIsWritable(); }
        }

        [ModelProperty("Summary", RetentionType.ForEver, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        [ModelProperty("Description", RetentionType.ForEver, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }
    }
}
