/*
 * Models one value of a published OData enumeration. It holds an identifier pointing at the model
 * enumeration value, an exposed name, and summary and description texts in undo-aware storage. Its
 * container is a PublishedEnumeration, and that enumeration's container is the service, so the
 * OData version used for name validation comes from two levels up. Check validates only this
 * value's own fields. Case-insensitive uniqueness of exposed names among sibling values is checked
 * by the parent enumeration. A value is normally created by PublishedEnumerationFactory, which
 * gives it an identifier from the model and an exposed name equal to that identifier's name.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [SelectableElement]
    [UIName("Published enumeration value")]
    [ModelClass("ODataPublish", "PublishedEnumerationValue", SdkName = "ODataPublish$PublishedEnumerationValue", IndependentProperties = true)]
    public sealed class PublishedEnumerationValue :
        DocumentObject<PublishedEnumeration>,
        ICheckable,
        IHasPublicDocumentation,
        IHasUsages
    {
        /// <summary>
        /// Resolves EnumerationValueId on every access. The result is null when the identifier does
        /// not resolve.
        /// </summary>
        [CanBeNull]
        public IEnumerationValue EnumerationValue => IdentifierUtil.Resolve(EnumerationValueId, this);

        /// <summary>
        /// Chains to the defaults constructor, then sets the identifier and seeds the exposed name
        /// from the identifier's Name. The enumerationValueId argument must therefore not be null.
        /// </summary>
        public PublishedEnumerationValue(PublishedEnumeration container, EnumerationValueIdentifier enumerationValueId) : this(container)
        {
            _enumerationValueId = new UndoAware<EnumerationValueIdentifier>(this, enumerationValueId);
            _exposedName = new UndoAware<string>(this, enumerationValueId.Name);
        }

        /// <summary>
        /// Consistency with the model enumeration is checked by the parent, so here only the
        /// exposed name and the summary are validated.
        /// </summary>
        public void Check(IProblems problems)
        {
            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
            problems.AddErrorIfHasValue(ValidateSummary()).At(this);
        }

        public const string DEFAULT_EXPOSED_NAME = "";
        private readonly UndoAware<string> _exposedName;
        [ModelProperty("ExposedName", RetentionType.Property, SdkName = "exposedName")]
        public string ExposedName
        {
            get => _exposedName.Value;
            set => _exposedName.Value = value;
        }

        public Zenranix.Modeler.Utility.Option<ProblemDescription> ValidateExposedName()
        {
            // Container.Container is the service that owns the parent enumeration. Its
            // ODataVersion decides both the identifier rules and the maximum length shown in the
            // message.
            if (!ODataValidation.IsValidIdentifier(ExposedName, Container.Container.ODataVersion))
            {
                return Option.Some(ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(ODataValidation.IdentifierMaxLength(Container.Container.ODataVersion).ToString()));
            }
            return Option.None;
        }

        private readonly UndoAware<EnumerationValueIdentifier> _enumerationValueId;
        [ModelProperty("EnumerationValue", RetentionType.Property, SdkName = "enumerationValue")]
        public EnumerationValueIdentifier EnumerationValueId
        {
            get => _enumerationValueId.Value;
            set
            {
                // A null identifier is rejected. Only the single-argument constructor leaves it
                // null until a value is assigned.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _enumerationValueId.Value = value;
            }
        }

        public const string DEFAULT_SUMMARY = "";
        private readonly UndoAware<string> _summary;
        [ModelProperty("Summary", RetentionType.Documentation, SdkName = "summary")]
        public string Summary
        {
            get => _summary.Value;
            set => _summary.Value = value;
        }

        public Option<ProblemDescription> ValidateSummary()
        {
            // A null summary is accepted. Up to 120 characters pass, and 121 or more characters
            // produce the readability error.
            if (Summary != null && Summary.Length > 120)
            {
                return Option.Some(ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(120.ToString()));
            }
            return Option.None;
        }

        public const string DEFAULT_DESCRIPTION = "";
        private readonly UndoAware<string> _description;
        [ModelProperty("Description", RetentionType.Documentation, SdkName = "description")]
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            // The Instance description qualifies this value's name with the parent's exposed name.
            // For example, a parent named Color and a value named Red give "Color.Red".
            return descriptionType == DescriptionType.Instance
                ? Localizations.I18n("Published enumeration value '{0}'", $"{Container.ExposedName}.{ExposedName}")
                : "Published enumeration value";
        }

        /// <summary>
        /// Sets every field to its default and leaves EnumerationValueId null. The two-argument
        /// constructor chains through here.
        /// </summary>
        public PublishedEnumerationValue(PublishedEnumeration container) : base(container)
        {
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _enumerationValueId = new UndoAware<EnumerationValueIdentifier>(this, null);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }

        /// <summary>
        /// Reports the referenced model enumeration value as a usage under the label "Enumeration
        /// value".
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EnumerationValueId, "Enumeration value", null, null, true, false);
        }
    }
}
