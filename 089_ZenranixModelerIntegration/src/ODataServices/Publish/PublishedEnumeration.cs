/*
 * Models an enumeration that a published OData service exposes. It holds an identifier pointing at
 * the model enumeration, an exposed name, a list of published values, and summary and description
 * texts, each kept in undo-aware storage owned by this object. Check compares the published value
 * names with the model enumeration's value names, verifies that the service still lists this
 * enumeration as used, and looks for exposed names that repeat when case is ignored. It then
 * validates the exposed name and the summary. The mismatch and not-used errors attach quick-fix
 * tasks, and each task runs its change through UpdateDocument on this object's document.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [SelectableElement]
    [UIName("Published enumeration")]
    [ModelClass("ODataPublish", "PublishedEnumeration", SdkName = "ODataPublish$PublishedEnumeration", IndependentProperties = true)]
    public sealed class PublishedEnumeration :
        DocumentObject<PublishedODataService>,
        ICheckable,
        IHasPublicDocumentation,
        IHasUsages
    {
        /// <summary>
        /// Resolves EnumerationId on every access. The result is null when the identifier does not
        /// resolve to a model enumeration.
        /// </summary>
        [CanBeNull]
        public IEnumeration Enumeration => IdentifierUtil.Resolve(EnumerationId, this);

        /// <summary>
        /// The chained constructor first sets every field to its default. This constructor then
        /// replaces the identifier and seeds the exposed name from the identifier's Name. The
        /// values list starts empty, so CreateEnumeration fills it afterwards. The enumerationId
        /// argument must not be null because its Name is read here.
        /// </summary>
        public PublishedEnumeration(PublishedODataService container, EnumerationIdentifier enumerationId) : this(container)
        {
            _enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId);
            _exposedName = new UndoAware<string>(this, enumerationId.Name);
        }

        public void Check(IProblems problems)
        {
            // When the enumeration does not resolve, all three structural checks are skipped. The
            // exposed-name and summary checks below still run.
            if (Enumeration != null)
            {
                // Both name lists are sorted so that order does not count. Published {B, A} and
                // model {A, B} compare equal. A missing name, an extra name or a repeated name
                // makes SequenceEqual false.
                var serviceValueNames = Values.Select(v => v.EnumerationValueId.Name).OrderBy(v => v).ToArray();
                var documentValueNames = Enumeration.Values.Select(v => v.Name).OrderBy(v => v).ToArray();

                if (!serviceValueNames.SequenceEqual(documentValueNames))
                {
                    problems
                        .AddError(ProblemDescriptions.CE4580__PUBLISHED_ENUMERATION_MISMATCH(
                            string.Join(",", serviceValueNames),
                            EnumerationId.ToString(),
                            string.Join(",", documentValueNames)))
                        .At(this)
                        .AddTasks(AlignValuesWithModel);
                }

                // This error fires when none of the service's used identifiers equals this one,
                // which includes the case where UsedEnumerationIds is empty.
                if (Container.UsedEnumerationIds.All(id => id != EnumerationId))
                {
                    problems
                        .AddError(ProblemDescriptions.CE4581__PUBLISHED_ENUMERATION_NOT_USED)
                        .At(this)
                        .AddTasks(Remove);
                }

                // Exposed names are grouped case-insensitively, so "Red" and "red" form one
                // duplicate group. The group keys go into the message, and the error is placed on
                // every value in each group.
                var duplicatesExposedName = Values.DuplicatesAsDictionary(v => v.ExposedName, new CaseInsensitiveStringComparer());
                if (duplicatesExposedName.Any())
                {
                    problems
                        .AddError(ProblemDescriptions.CE4585__ENUMERATION_VALUES_SHOULD_BE_UNIQUE(string.Join(",", duplicatesExposedName.Keys)))
                        .AtMany(duplicatesExposedName.Values.SelectMany(v => v));
                }
            }

            // Each validator returns None when its field is valid, so an error is added only for a
            // returned description.
            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
            problems.AddErrorIfHasValue(ValidateSummary()).At(this);
        }

        /// <summary>
        /// Registers a quick fix that rebuilds Values from the model enumeration by calling
        /// PublishedEnumerationFactory.UpdateEnumerationValues inside UpdateDocument for this
        /// object's project and document.
        /// </summary>
        private void AlignValuesWithModel(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
        {
            taskRegistry.RegisterAction(
                Localizations.I18n("Update with values from {0}", EnumerationId),
                () =>
                {
                    updaterFactory.Create(GetProject()).UpdateDocument(
                        GetDocument(),
                        "Update enumeration values",
                        () => PublishedEnumerationFactory.UpdateEnumerationValues(this));
                });
        }

        /// <summary>
        /// Registers a quick fix that detaches this object from its service's Enumerations list
        /// inside UpdateDocument.
        /// </summary>
        private void Remove(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
        {
            taskRegistry.RegisterAction(
                "Remove this enumeration",
                () =>
                {
                    updaterFactory.Create(GetProject()).UpdateDocument(
                        GetDocument(),
                        "Remove enumeration",
                        () => Container.Enumerations.Remove(this));
                });
        }

        public const string DEFAULT_EXPOSED_NAME = "";
        private readonly UndoAware<string> _exposedName;
        [ModelProperty("ExposedName", RetentionType.Property, SdkName = "exposedName")]
        public string ExposedName
        {
            get => _exposedName.Value;
            set => _exposedName.Value = value;
        }

        /// <summary>
        /// Whether a name is a valid identifier depends on the owning service's ODataVersion. The
        /// error text includes that version's maximum identifier length.
        /// </summary>
        public Option<ProblemDescription> ValidateExposedName()
        {
            if (!ODataValidation.IsValidIdentifier(ExposedName, Container.ODataVersion))
            {
                return Option.Some(ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(ODataValidation.IdentifierMaxLength(Container.ODataVersion).ToString()));
            }
            return Option.None;
        }

        private readonly UndoAware<EnumerationIdentifier> _enumerationId;
        [ModelProperty("Enumeration", RetentionType.Property, SdkName = "enumeration")]
        public EnumerationIdentifier EnumerationId
        {
            get => _enumerationId.Value;
            set
            {
                // A null identifier is rejected. Only the single-argument constructor leaves the
                // identifier null until a value is assigned.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _enumerationId.Value = value;
            }
        }

        /// <summary>
        /// This list is owned by this object and is maintained by
        /// PublishedEnumerationFactory.UpdateEnumerationValues.
        /// </summary>
        private readonly UndoAwareList<PublishedEnumerationValue> values;
        [ModelProperty("Values", RetentionType.Property, SdkName = "values", Mergeable = true)]
        public IList<PublishedEnumerationValue> Values => values;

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
            // A null summary passes this check. A summary of 120 characters passes, and one of 121
            // characters returns the readability error.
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

        /// <summary>
        /// The Instance description includes the exposed name. Every other description type gets
        /// the generic label.
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            return descriptionType == DescriptionType.Instance
                ? Localizations.I18n("Published enumeration '{0}'", ExposedName)
                : "Published enumeration";
        }

        /// <summary>
        /// Sets every field to its default, with EnumerationId null and the values list empty. The
        /// two-argument constructor chains through here before overriding the identifier and the
        /// exposed name.
        /// </summary>
        public PublishedEnumeration(PublishedODataService container) : base(container)
        {
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _enumerationId = new UndoAware<EnumerationIdentifier>(this, null);
            values = new UndoAwareList<PublishedEnumerationValue>(this);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }

        /// <summary>
        /// Reports the enumeration identifier as a usage under the label "Enumeration".
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EnumerationId, "Enumeration", null, null, true, false);
        }

        public override string GetHelpPageName() => "published-odata-enumeration";
    }
}
