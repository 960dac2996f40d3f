/*
 * Describes one parameter of a published microflow in a published OData service. It keeps an
 * exposed name, a link to the underlying microflow parameter, a stored data type, and the
 * can-be-empty, summary and description settings, each in undo-aware storage.
 * SetMicroflowParameterId binds the parameter and seeds the name, type and CanBeEmpty from it.
 * Check compares this stored state against the live microflow parameter and the owning service. It
 * reports problems with tasks that resync the type, clear CanBeEmpty or regenerate the published
 * enumerations. Service is reached through the containing published microflow's own container.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [ModelClass("ODataPublish", "PublishedMicroflowParameter", SdkName = "ODataPublish$PublishedMicroflowParameter", IndependentProperties = true)]
    [SelectableElement]
    [UIName("Published microflow parameter")]
    public sealed class PublishedMicroflowParameter : DocumentObject<PublishedMicroflow>, ICheckable, IHasPublicDocumentation
    {
        public const string DEFAULT_EXPOSED_NAME = "";
        public const bool DEFAULT_CAN_BE_EMPTY = false;
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";

        private readonly UndoAware<string> _exposedName;
        private readonly UndoAware<MicroflowParameterIdentifier> _microflowParameterId;

        private readonly UndoAware<DataTypeStorage> _dataType;
        private readonly UndoAware<bool> _canBeEmpty;
        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _description;

        /// <summary>
        /// Converts between the stored DataTypeStorage and a DataType on every access. The setter
        /// builds new storage from the old storage and the value, and goes through the
        /// DataTypeStorage setter, so the storage's container is reassigned.
        /// </summary>
        public DataType DataType
        {
            get { return DataTypeStorage.ToDataType(); }
            set { DataTypeStorage = DataTypes.DataTypeStorageUtil.FromDataType(DataTypeStorage, value); }
        }

        /// <summary>
        /// Resolves the identifier against this object on each read, and yields null while no
        /// identifier has been set.
        /// </summary>
        public IMicroflowParameter MicroflowParameter
        {
            get { return MicroflowParameterId?.Resolve(this); }
        }

        private string GetDataTypeRuntime()
        {
            return DataType.ToStorage();
        }

        /// <summary>
        /// The identifier is set first, and that setter throws on null, so the later Name access
        /// never sees a null argument. ExposedName is filled only while it is still empty, which
        /// keeps a name already chosen. Type and CanBeEmpty are copied only while the stored type
        /// is not known, as right after construction. If the parameter does not resolve, the type
        /// stays as it is.
        /// </summary>
        public void SetMicroflowParameterId(MicroflowParameterIdentifier microflowParameterId)
        {
            MicroflowParameterId = microflowParameterId;

            if (string.IsNullOrEmpty(ExposedName))
                ExposedName = microflowParameterId.Name;

            if (!DataType.IsKnown)
            {
                DataType = MicroflowParameter?.Type ?? DataType;
                // AllowedToBeEmpty reads the type just assigned. A Boolean or list parameter
                // therefore starts with CanBeEmpty false, and any other type starts with true.
                CanBeEmpty = AllowedToBeEmpty;
            }
        }

        /// <summary>
        /// The identifier rules and the maximum length depend on the owning service's OData
        /// version. The error message carries that maximum length as text.
        /// </summary>
        public Option<ProblemDescription> ValidateExposedName()
        {
            if (!ODataValidation.IsValidIdentifier(ExposedName, Service.ODataVersion))
            {
                return Zenranix.Modeler.Common.ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(ODataValidation.IdentifierMaxLength(Service.ODataVersion).ToString());
            }

            return Option.None;
        }

        /// <summary>
        /// Any description type other than Type gets the long form, which names the parameter and
        /// its published microflow.
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            if (descriptionType != DescriptionType.Type)
                return Localizations.I18n("Published microflow parameter {0} from published microflow {1}",
                    MicroflowParameterId.Name, Container.ExposedName);

            return "Published microflow parameter";
        }

        /// <summary>
        /// Boolean and list parameters can never be marked as empty; every other type can.
        /// </summary>
        public bool AllowedToBeEmpty => !DataType.IsBoolean && !DataType.IsList;

        /// <summary>
        /// The three branches exclude each other. An HTTP response parameter reports only that
        /// error, and a type mismatch reports only the mismatch. The publish and CanBeEmpty checks
        /// run only once the stored type equals the microflow parameter's type. The exposed name is
        /// validated in every case.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (MicroflowParameter?.Type == Zenranix.Modeler.Integration.SystemModuleDataTypes.HttpResponseType)
            {
                problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE6579__HTTP_RESPONSE_PARAMETER_DOES_NOT_GET_EXPOSED).At(this);
            }
            else if (DataType != MicroflowParameter?.Type)
            {
                problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE7242__PUBLISHED_PARAMETER_TYPES_MISMATCH(ExposedName, DataType.ToString(), MicroflowParameter?.Type.ToString()))
                    .At(this)
                    .AddTasks(this.UpdateAction("published parameter type", () =>
                    {
                        // The fix copies the current parameter type and then regenerates the
                        // service's published enumerations, since the new type may be an
                        // enumeration that is not yet published.
                        DataType = MicroflowParameter?.Type ?? DataType;
                        PublishedEnumerationFactory.UpdateEnumerations(Service);
                    }));
            }
            else
            {
                problems.AddProblemIfHasValue(ValidateDataTypeIsPublished());

                if (CanBeEmpty && !AllowedToBeEmpty)
                {
                    problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE7243__PUBLISHED_PARAMETER_CANNOT_BE_EMPTY(ExposedName, DataType.ToString()))
                        .At(this)
                        .AddTasks(this.UpdateAction("'can be empty'", () => CanBeEmpty = false));
                }
            }

            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
        }

        /// <summary>
        /// Returns at most one problem. An object or list type whose entity the service does not
        /// publish returns before the enumeration check runs. Only the enumeration problem offers a
        /// task, which regenerates the service's published enumerations.
        /// </summary>
        public Option<Problem> ValidateDataTypeIsPublished()
        {
            if (DataType.IsObjectOrList)
            {
                if (!Service.IsPublished(DataType.EntityId))
                {
                    return (Problem)new Problem( 
                        ProblemSeverity.Error,
                        Zenranix.Modeler.Common.ProblemDescriptions.CE7240__PARAMETER_ENTITY_NOT_PUBLISHED(ExposedName, DataType.EntityId.FullName, Container.MicroflowId.FullName)).At(this);
                }
            }

            if (DataType.IsEnumeration)
            {
                if (!Service.IsPublished(DataType.EnumerationId))
                {
                    return (Problem)new Problem(
                        ProblemSeverity.Error,
                        Zenranix.Modeler.Common.ProblemDescriptions.CE4583__ENUMERATION_NOT_PUBLISHED(DataType.EnumerationId.FullName))
                        .At(this)
                        .AddTasks(this.UpdateAction("publish enumerations", () => PublishedEnumerationFactory.UpdateEnumerations(Service)));
                }
            }

            return Option.None;
        }

        /// <summary>
        /// The containing PublishedMicroflow is itself held by the published OData service, so this
        /// reaches two levels up.
        /// </summary>
        private PublishedODataService Service => Container.Container;

        public PublishedMicroflowParameter(PublishedMicroflow container) : base(container)
        {
            _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            _microflowParameterId = new UndoAware<MicroflowParameterIdentifier>(this, null);
            // The type starts as an UnknownType instance, the state SetMicroflowParameterId checks
            // for through IsKnown before it copies the parameter's type.
            _dataType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
            _canBeEmpty = new UndoAware<bool>(this, DEFAULT_CAN_BE_EMPTY);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }

        [ModelProperty("ExposedName", RetentionType.File, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return _exposedName.Value; }
            set { _exposedName.Value = value; }
        }

        [ModelProperty("MicroflowParameter", RetentionType.File, SdkName = "microflowParameter")]
        public MicroflowParameterIdentifier MicroflowParameterId
        {
            get { return _microflowParameterId.Value; }
            set
            {
                // Null is rejected here, so the identifier can no longer become null once it has
                // been assigned; it is null only before the first assignment.
                if (value == null) throw new ArgumentNullException("value");
                _microflowParameterId.Value = value;
            }
        }

        [ModelProperty("DataType", RetentionType.ReadWrite, SdkName = "dataType")]
        private DataTypeStorage DataTypeStorage
        {
            get { return _dataType.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _dataType.Value = value;
                // Each assigned storage object is re-parented to this parameter.
                value.Container = this;
            }
        }

        [ModelProperty("DataTypeRuntime", RetentionType.WriteOnly, SdkName = "dataTypeRuntime")]
        private string DataTypeRuntime => GetDataTypeRuntime();

        [ModelProperty("CanBeEmpty", RetentionType.File, SdkName = "canBeEmpty")]
        public bool CanBeEmpty
        {
            get { return _canBeEmpty.Value; }
            set { _canBeEmpty.Value = value; }
        }

        [ModelProperty("Summary", RetentionType.ReadWrite, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        [ModelProperty("Description", RetentionType.ReadWrite, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports this parameter as a usage of the microflow parameter it points at.
            addUsage(this, MicroflowParameterId, "Microflow parameter", null, null, true, false);
        }
        public override string GetHelpPageName()
        {
            return "published-odata-microflow-parameter";
        }
    }
}
