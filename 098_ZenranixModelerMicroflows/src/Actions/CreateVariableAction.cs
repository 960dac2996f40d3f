/*
 * Models an action that declares a new variable from a name, a data type and an initial value
 * expression. The type is stored as DataTypeStorage and exposed in two forms: as a DataType
 * through VariableDataType and as a computed runtime string. A freshly inserted action with no
 * name and no value receives a unique name and the expression false, which matches the Boolean
 * type set in the constructor. Check validates that the name is present and well formed, that the
 * type kind is allowed and that the initial value passes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UIName("Create variable")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    [ModelClass("Microflows", "CreateVariableAction", SdkName = "Microflows$CreateVariableAction")]
    public sealed class CreateVariableAction : MicroflowAction, IVariableSource, IUseVariable, IHasUsages
    {
        /// <summary>
        /// These are the eight type kinds Check accepts; any other kind reports CE0053.
        /// </summary>
        static readonly DataTypeKind[] ALLOWED_VARIABLE_TYPES = { DataTypeKind.Object, DataTypeKind.List, DataTypeKind.String, DataTypeKind.Boolean, DataTypeKind.Enumeration, DataTypeKind.Datetime, DataTypeKind.Integer, DataTypeKind.Decimal};

        public const string DEFAULT_VARIABLE_NAME = "";

        readonly UndoAware<string> _variableName;
        readonly UndoAware<DataTypeStorage> _variableType;
        readonly UndoAware<MicroflowExpression> _initialValue;

        public CreateVariableAction(ActionActivity container) : base(container)
        {
            _variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
            // A Boolean default pairs with the false initial value set in OnPostInsert.
            _variableType = new UndoAware<DataTypeStorage>(this, new BooleanType(this));
            _initialValue = new UndoAware<MicroflowExpression>(this, null);
        }

        public DataType VariableDataType
        {
            get => VariableTypeStorage.ToDataType();
            // Converts through the current storage object, and the result passes through the
            // VariableTypeStorage setter, which rejects null and sets the container.
            set => VariableTypeStorage = VariableTypeStorage.FromDataType(value);
        }

        string GetVariableTypeRuntime()
        {
            return VariableTypeStorage.ToDataType().ToStorage();
        }

        public static IList<DataTypeKind> GetAllowedVariableTypes()
        {
            // Each call returns a new list, so callers cannot alter the static array.
            return ALLOWED_VARIABLE_TYPES.ToList();
        }

        protected override bool? HasRuntimeSideEffect => false;

        public override LocalizableString GetCaption()
        {
            // The caption names the data type only when it is known; otherwise it uses the base
            // caption.
            if (VariableDataType.IsKnown)
                return Localizations.I18nWithContext("Create {0} variable", LocalizationContext, VariableDataType);

            return base.GetCaption();
        }

        public override void Postprocess()
        {
            base.Postprocess();

            // The initial value is postprocessed with the declared type as its expected type.
            InitialValue?.PostProcess(CreateExpressionContext(VariableDataType));
        }

        public override void OnPostInsert()
        {
            base.OnPostInsert();

            // This runs only when both the name and the value are unset, so an action inserted
            // with either one keeps them.
            if (VariableName == "" && InitialValue == null)
            {
                var microflow = GetMicroflow();
                // Without an owning microflow, nothing is filled in.
                if (microflow != null)
                    UndoManager.JustDo(microflow, () =>
                    {
                        VariableName = GetMicroflow().GetUniqueVariableName();
                        InitialValue = MicroflowExpression.FromString("false");
                    });
            }
        }

        public override void Check(IProblems problems)
        {
            if (VariableName == DEFAULT_VARIABLE_NAME)
                problems.AddError(ProblemDescriptions.CE0052__VARIABLE_PROPERTY_REQUIRED__CREATEVARIABLEACTION).At(this);

            if (!GetAllowedVariableTypes().Contains(VariableDataType.Kind))
                problems.AddError(ProblemDescriptions.CE0053__SELECTED_TYPE_NOT_ALLOWED).At(this);

            // Name syntax is checked only for a non-empty name, so an empty name yields CE0052
            // alone and not CE0039 as well.
            if (VariableName != DEFAULT_VARIABLE_NAME)
                if (NameUtil.IsValidName(Variable.NameConfig, VariableName).Failed)
                    problems.AddError(ProblemDescriptions.CE0039__VARIABLE_NAME_INVALID(VariableName)).At(this);

            if (InitialValue != null)
                InitialValue.Check(Container, problems, CE0004__EXPRESSION_ERROR_BASIC__ERRORMESSAGE);
            else
                problems.AddError(ProblemDescriptions.CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
        }

        public void RenameVariable(string oldName, string newName)
        {
            // Only the expression is renamed; VariableName is left as it is here.
            InitialValue = InitialValue?.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            // Only the variables referred to by the expression are returned; the declared name is
            // not listed.
            var usedVariables = new List<string>();
            if (InitialValue != null)
                usedVariables = InitialValue.GetReferredVariables();

            return usedVariables;
        }

        [ModelProperty("VariableName", RetentionType.DefaultValue, SdkName = "variableName")]
        public string VariableName
        {
            get => _variableName.Value;
            set => _variableName.Value = value;
        }

        [ModelProperty("VariableType", RetentionType.Model, SdkName = "variableType")]
        DataTypeStorage VariableTypeStorage
        {
            get => _variableType.Value;
            set
            {
                // Null is rejected before storing, because the getter's result is dereferenced by
                // VariableDataType and GetVariableTypeRuntime.
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _variableType.Value = value;
                // After storing, the storage object is pointed back at this action as its
                // container.
                value.Container = this;
            }
        }

        /// <summary>
        /// Recomputed on every read by converting the storage to a DataType and back to its storage
        /// string.
        /// </summary>
        [ModelProperty("Type", RetentionType.Computed, SdkName = "variableTypeRuntime")]
        string VariableTypeRuntime => GetVariableTypeRuntime();

        [ModelProperty("InitialValue", RetentionType.DefaultValue, SdkName = "initialValue", Optional = true)]
        public MicroflowExpression InitialValue
        {
            get => _initialValue.Value;
            set => _initialValue.Value = value;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (InitialValue != null)
                InitialValue.CollectUsages(addUsage, this, "Initial value");
        }

        public override string GetHelpPageName()
        {
            return "create-variable";
        }
    }
}
