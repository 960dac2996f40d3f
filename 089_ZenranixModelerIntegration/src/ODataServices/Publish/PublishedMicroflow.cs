/*
 * Represents a microflow published as an operation of an OData service, tying a microflow
 * reference to an ordered, undo-aware list of published parameters, a stored return type, names
 * and documentation text. SetMicroflowId fills an empty exposed name and copies the microflow's
 * return type. Check reports any later drift between that stored type and the microflow's actual
 * type and offers an update task. Check resolves the microflow afresh on each read of Microflow
 * and reports parameter, name, return-type and summary problems into the given list. Adding or
 * removing parameters, and the return-type update task, re-run
 * PublishedEnumerationFactory.UpdateEnumerations on the containing service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [SelectableElement]
    [UIName("Published microflow")]
    [ModelClass("ODataPublish", "PublishedMicroflow", SdkName = "ODataPublish$PublishedMicroflow")]
    public sealed class PublishedMicroflow : DocumentObject<PublishedODataService>, ICheckable, IHasPublicDocumentation, IDescribable, IHasUsages
    {
        /// <summary>
        /// ValidateSummary flags summaries longer than this, so 121 characters or more gives a
        /// readability problem, while exactly 120 passes.
        /// </summary>
        public const int SUMMARY_MAX_LENGTH = 120;
        public const string DEFAULT_EXPOSED_NAME = "";
        public const string DEFAULT_ALTERNATIVE_EXPOSED_NAME = "";
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";

        private readonly UndoAware<string> _exposedName;
        private readonly UndoAware<string> _alternativeExposedName;
        /// <summary>
        /// Starts null in the constructor, but the MicroflowId setter rejects null, so once set it
        /// cannot be cleared through the property.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _microflowId;

        /// <summary>
        /// Ordered list reached through ParametersStorage; MoveParameterUp and MoveParameterDown
        /// change its order.
        /// </summary>
        private readonly UndoAwareList<PublishedMicroflowParameter> parameters;
        private readonly UndoAware<DataTypeStorage> _returnType;
        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _description;

        /// <summary>
        /// You probably want to use PublishedMicroflowFactory.Create(.) instead.
        /// </summary>
        public PublishedMicroflow(PublishedODataService container, MicroflowIdentifier microflowId) : this(container)
        {
            SetMicroflowId(microflowId);
        }

        /// <summary>
        /// MicroflowId is assigned first, so the Microflow read below resolves the new identifier.
        /// A null identifier throws in that setter before anything else changes. An existing
        /// non-empty exposed name is kept: switching a published "GetOrders" to another microflow
        /// keeps "GetOrders". If the identifier does not resolve, the previous return type stays.
        /// </summary>
        public void SetMicroflowId(MicroflowIdentifier microflowId)
        {
            this.MicroflowId = microflowId;
            if (string.IsNullOrEmpty(ExposedName))
            {
                this.ExposedName = microflowId.Name;
            }
            if (this.Microflow != null)
            {
                this.ReturnType = this.Microflow.ReturnType;
            }
        }

        /// <summary>
        /// Read-only view, so changes must go through AddParameters and RemoveParameters, which
        /// also refresh enumerations.
        /// </summary>
        public IEnumerable<PublishedMicroflowParameter> Parameters
        {
            get
            {
                return this.ParametersStorage.ReadOnly();
            }
        }

        /// <summary>
        /// Converts through DataTypeStorage. The setter hands the current storage to FromDataType
        /// and assigns the result through ReturnTypeStorage, whose setter also makes this object
        /// the storage's container.
        /// </summary>
        public DataType ReturnType
        {
            get { return ReturnTypeStorage.ToDataType(); }
            set { ReturnTypeStorage = DataTypeStorageUtil.FromDataType(this.ReturnTypeStorage, value); }
        }

        public IEnumerable<DataType> UsedDataTypes
        {
            // Parameter types first, then the return type, with duplicates removed: two String
            // parameters and a String return give a single String.
            get { return Parameters.Select(p => p.DataType).Append(ReturnType).Distinct(); }
        }

        /// <summary>
        /// False only for Boolean and list return types; every other type may come back empty.
        /// </summary>
        public bool CanReturnEmpty { get { return !ReturnType.IsBoolean && !ReturnType.IsList; } }

        /// <summary>
        /// Resolved on every read and null when no identifier is set or it no longer resolves;
        /// Check therefore reads it repeatedly instead of caching it.
        /// </summary>
        [CanBeNull]
        public IMicroflow Microflow { get { return MicroflowId?.Resolve(this); } }

        /// <summary>
        /// Appends the exposed name to the service's example URI; ExampleAlternativeUri does the
        /// same with the alternative name.
        /// </summary>
        public string ExampleUri(string applicationRootUrl)
        {
            return UriUtil.Combine(Container.ExampleUri(applicationRootUrl), ExposedName);
        }

        public string ExampleAlternativeUri(string applicationRootUrl)
        {
            return UriUtil.Combine(Container.ExampleUri(applicationRootUrl), AlternativeExposedName);
        }

        /// <summary>
        /// The alternative name wins whenever it is non-empty, e.g. "orders-by-date" over
        /// "GetOrdersByDate"; otherwise the exposed name is used.
        /// </summary>
        public string OpenApiPath => !string.IsNullOrEmpty(AlternativeExposedName) ? AlternativeExposedName : ExposedName;

        /// <summary>
        /// Without a resolvable microflow, only the missing-microflow error and the name and
        /// summary checks can report anything, because CheckReturnType returns at once in that
        /// case.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (Microflow == null)
            {
                problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED).At(this);
            }
            else
            {
                // Every publishable microflow parameter that no published parameter refers to by
                // identifier gives one error, placed on both this object and that parameter.
                Microflow.GetParametersToPublish()
                    .Where(mp => ParametersStorage.All(pp => pp.MicroflowParameterId != mp.Identifier))
                    .ForEach(mp => problems.AddError(ProblemDescriptions.CE7241__PARAMETER_NOT_PUBLISHED(Microflow.Name, mp.Name))
                        .At(this).At(mp));

                // Names compare case-insensitively only when the service supports GraphQL, so "id"
                // and "Id" clash there but not otherwise.
                StringComparer comparer = this.Container.SupportsGraphQL ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
                // Each duplicated exposed name gives one error attached to all parameters sharing
                // it.
                this.Parameters.DuplicatesAsDictionary(p => p.ExposedName , comparer ).ForEach(ps => problems.AddError(ProblemDescriptions.CE7257__EXPOSED_PARAMETER_NAMES_MUST_BE_UNIQUE(this.ExposedName, ps.Key)).AtMany(ps.Value));

                // Counts all microflow parameters, not just publishable ones, because HttpResponse
                // parameters are the ones excluded from publication.
                if (Microflow.GetParameters().Count(mp => mp.Type == SystemModuleDataTypes.HttpResponseType) > 1)
                {
                    problems.AddError(ProblemDescriptions.CE0347__PUBLISHED_MICROFLOW_CANNOT_HAVE_MORE_THAN_ONE_HTTP_RESPONSE_PARAMETER)
                        .At(this.Microflow).At(this);
                }

                // Reported only when all three hold: entity access is not applied, project
                // security is at CheckEverything, and the service has at least one authentication
                // type.
                if (Microflow.ApplyEntityAccess == false
                    && GetProject().Security.SecurityLevel == SecurityLevel.CheckEverything
                    && Container.AuthenticationTypes.Any())
                {
                    problems.AddError(
                            ProblemDescriptions
                                .CE7256__MICROFLOW_ENTITY_ACCESS_NOT_APPLIED(Microflow.Name,
                                    Container.DocumentTypeName.LowerCaseFirst()))
                        .At(Microflow).At(this);
                }
            }
            CheckReturnType(problems);
            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
            // The alternative name is validated against the exposed name, and the error is placed
            // on the "Alternative name" property.
            problems.AddErrorIfHasValue(ODataValidation.ValidateAlternativeExposedName(this.AlternativeExposedName, this.ExposedName)).AtProperty(this, "Alternative name");

            problems.AddErrorIfHasValue(ValidateSummary()).At(this);
        }

        /// <summary>
        /// A mismatch gives an error with a task that copies the microflow's type and then
        /// refreshes enumerations. Only when the types match do the publication and Binary checks
        /// run, so a stale type is never also reported as unpublished.
        /// </summary>
        private void CheckReturnType(IProblems problems)
        {
            if (Microflow == null)
                return;

            if (this.ReturnType != Microflow.ReturnType)
            {
                problems.AddError(ProblemDescriptions.CE7245__RETURN_TYPES_MISMATCH(this.ExposedName, this.ReturnType.ToString(), Microflow.ReturnType.ToString())).At(this)
                    .AddTasks(this.UpdateAction("published return type", () =>
                    {
                        this.ReturnType = Microflow.ReturnType;
                        PublishedEnumerationFactory.UpdateEnumerations(Container);
                    }, false));
            }
            else
            {
                problems.AddProblemIfHasValue(ValidateDataTypeIsPublished());
                // Binary is the return type rejected here even when the stored and actual types
                // agree.
                if (this.ReturnType == DataType.Binary)
                {
                    problems.AddError(ProblemDescriptions.CE7246__RETURN_TYPE_NOT_SUPPORTED(this.ExposedName, this.ReturnType.ToString())).At(this);
                }
            }
        }

        /// <summary>
        /// Object and list types need their entity published, and enumeration types need their
        /// enumeration published; the first failure is returned. Only the enumeration problem
        /// carries a task, which republishes enumerations. Any other type returns None.
        /// </summary>
        public Option<Problem> ValidateDataTypeIsPublished()
        {
            if (this.ReturnType.IsObjectOrList)
            {
                if (!Container.IsPublished(this.ReturnType.EntityId))
                {
                    return new Problem(ProblemSeverity.Error,
                            ProblemDescriptions.CE7244__RETURN_TYPE_ENTITY_NOT_PUBLISHED(this.ExposedName,
                                ReturnType.EntityId.FullName))
                        .At(this) as Problem;
                }
            }

            if (this.ReturnType.IsEnumeration)
            {
                if (!Container.IsPublished(this.ReturnType.EnumerationId))
                {
                    return new Problem(ProblemSeverity.Error,
                            ProblemDescriptions.CE4583__ENUMERATION_NOT_PUBLISHED(ReturnType.EnumerationId.FullName))
                        .At(this).AddTasks(this.UpdateAction("publish enumerations",
                            () => PublishedEnumerationFactory.UpdateEnumerations(Container))) as Problem;
                }
            }

            return Option.None;
        }

        public Option<ProblemDescription> ValidateExposedName()
        {
            // Uses the service's OData version directly, since this object's container is the
            // service itself.
            if (!ODataValidation.IsValidIdentifier(this.ExposedName, Container.ODataVersion))
            {
                return ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(
                    ODataValidation.IdentifierMaxLength(Container.ODataVersion).ToString());
            }

            return Option.None;
        }

        public Option<ProblemDescription> ValidateSummary()
        {
            // A null summary passes, like an empty one.
            if (Summary != null && Summary.Length > SUMMARY_MAX_LENGTH)
            {
                return ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(SUMMARY_MAX_LENGTH.ToString());
            }

            return Option.None;
        }

        /// <summary>
        /// The default description type gives the plain label; any other type includes the exposed
        /// name, e.g. "Published microflow 'GetOrders'".
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            return descriptionType != default(Utility.DescriptionType) ?
                Localizations.I18n("Published microflow '{0}'", ExposedName)
                : (LocalizableString)"Published microflow";
        }

        /// <summary>
        /// After the list changes, enumerations are refreshed so the service reflects the new
        /// parameter types; RemoveParameters follows the same order.
        /// </summary>
        public void AddParameters(IEnumerable<PublishedMicroflowParameter> addThese)
        {
            this.ParametersStorage.AddRange(addThese);
            PublishedEnumerationFactory.UpdateEnumerations(Container);
        }

        public void RemoveParameters(IEnumerable<PublishedMicroflowParameter> removeThese)
        {
            this.ParametersStorage.RemoveMany(removeThese);
            PublishedEnumerationFactory.UpdateEnumerations(Container);
        }

        /// <summary>
        /// Only reorders the list, so no enumeration refresh is needed here or in
        /// MoveParameterDown.
        /// </summary>
        public void MoveParameterUp(PublishedMicroflowParameter parameter)
        {
            this.ParametersStorage.MoveUp(parameter);
        }

        public void MoveParameterDown(PublishedMicroflowParameter parameter)
        {
            this.ParametersStorage.MoveDown(parameter);
        }

        /// <summary>
        /// Storage string of the return type, read by the derived ReturnTypeRuntime property.
        /// </summary>
        private string GetReturnTypeRuntime()
        {
            return ReturnType.ToStorage();
        }

        /// <summary>
        /// Builds a new list on each read, holding one HttpResponse entry.
        /// </summary>
        public static IEnumerable<NameAndType> DefaultParameters
        {
            get
            {
                return new List<NameAndType> {
                    new NameAndType("HttpResponse", SystemModuleDataTypes.HttpResponseType)
                };
            }
        }

        /// <summary>
        /// The microflow identifier stays null and the return type unknown until SetMicroflowId or
        /// the setters fill them.
        /// </summary>
        public PublishedMicroflow(PublishedODataService container) : base(container)
        {
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _alternativeExposedName = new UndoAware<string>(this, DEFAULT_ALTERNATIVE_EXPOSED_NAME);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
            parameters = new UndoAwareList<PublishedMicroflowParameter>(this);
            _returnType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.ExposedName.
        /// </summary>
        [ModelProperty("ExposedName", RetentionType.Independent, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.AlternativeExposedName.
        /// </summary>
        [ModelProperty("AlternativeExposedName", RetentionType.Independent, SdkName = "alternativeExposedName")]
        public string AlternativeExposedName
        {
            get { return _alternativeExposedName.Value; }
            set { _alternativeExposedName.Value = value; }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.Microflow.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.Independent, SdkName = "microflow")]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set
            {
                if (value == null) throw new System.ArgumentNullException(nameof(value));

                _microflowId.Value = value;
            }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.Parameters.
        /// </summary>
        [ModelProperty("Parameters", RetentionType.Independent, SdkName = "parameters", Mergeable = true)]
        private IList<PublishedMicroflowParameter> ParametersStorage
        {
            get { return parameters; }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.ReturnType.
        /// </summary>
        [ModelProperty("ReturnType", RetentionType.ForEver, SdkName = "returnType")]
        private DataTypeStorage ReturnTypeStorage
        {
            get { return _returnType.Value; }
            set
            {
                // Null is rejected before assignment, so the stored return type never becomes
                // null.
                if (value == null) throw new System.ArgumentNullException(nameof(value));

                _returnType.Value = value;
                // Set after assignment so the new storage object is owned by this published
                // microflow.
                value.Container = this;
            }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.ReturnTypeRuntime.
        /// </summary>
        [ModelProperty("ReturnTypeRuntime", RetentionType.DerivedAndIndependent, SdkName = "returnTypeRuntime")]
        private string ReturnTypeRuntime { get { return GetReturnTypeRuntime(); } }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.Summary.
        /// </summary>
        [ModelProperty("Summary", RetentionType.ForEver, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        /// <summary>
        /// Corresponds to ODataPublish$PublishedMicroflow.Description.
        /// </summary>
        [ModelProperty("Description", RetentionType.ForEver, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Records a usage of the referenced microflow, passing a condition that holds when the
            // service has at least one authentication type.
            addUsage(this, MicroflowId, "Microflow", null, () => Container.AuthenticationTypes.Count > 0, true, false);
        }

        /// <summary>
        /// Names the help page that opens for published microflows.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "published-odata-microflow";
        }
    }
}
