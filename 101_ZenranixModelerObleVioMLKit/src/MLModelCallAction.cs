/*
 * Microflow action that runs an ML model through an ML mapping document. It reads one input
 * variable and declares one output variable, typed by the output entity of that document's
 * mapping. The output variable is what the action exposes as its variable source. Renaming and
 * used-variable queries concern only the input variable. Both names and the document reference sit
 * in UndoAware holders owned by the action.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Actions;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;
    using System.Collections.Generic;

    /// <summary>
    /// Allowed only in microflows.
    /// </summary>
    [AllowedFlows(AllowedIn.Microflows)]
    [UINameAttribute("Call ML model")]
    [ModelClass("Microflows", "MLModelCallAction", SdkName = "Microflows$MLModelCallAction")]
    public sealed class MLModelCallAction : MicroflowAction, IVariableSource, IUseVariable, IHasUsages
    {
        public const string DEFAULT_INPUT_VARIABLE_NAME = "";
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<MLMappingDocumentIdentifier?> _mlMappingDocumentId;
        private readonly UndoAware<string> _inputVariableName;
        private readonly UndoAware<string> _outputVariableName;

        /// <summary>
        /// The variable this action defines is the output one; the input variable is handled
        /// separately by RenameVariable and GetUsedVariables.
        /// </summary>
        string IVariableSource.VariableName { get => OutputVariableName; set => OutputVariableName = value; }

        /// <summary>
        /// Any step of this chain may be null: no document is set, the document does not resolve,
        /// or it has no mapping, no output or no entity. Any null, or an entity that fails to
        /// resolve, gives Unknown instead of an object type.
        /// </summary>
        public DataType VariableDataType => GetProject().Resolve(MlMappingDocumentId)?.MlModelMappings?.Output?.EntityId?.Resolve<IEntity>(this) is { } entity
            ? DataType.Object(entity)
            : DataType.Unknown;

        public void RenameVariable(string oldName, string newName)
        {
            if (InputVariableName == oldName)
            {
                InputVariableName = newName;
            }
        }

        public IList<string> GetUsedVariables()
        {
            // An unset input name reports no used variables.
            return (InputVariableName != string.Empty)
                ? ListUtil.New(InputVariableName)
                : new List<string>();
        }

        public MLModelCallAction(ActionActivity container) : base(container)
        {
            _mlMappingDocumentId = new UndoAware<MLMappingDocumentIdentifier?>(this, null);
            _inputVariableName = new UndoAware<string>(this, DEFAULT_INPUT_VARIABLE_NAME);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }

        [ModelProperty("MlMappingDocument", RetentionType.Required, SdkName = "mlMappingDocument", Optional = true)]
        public MLMappingDocumentIdentifier? MlMappingDocumentId
        {
            get => _mlMappingDocumentId.Value;
            set => _mlMappingDocumentId.Value = value;
        }

        [ModelProperty("InputVariableName", RetentionType.Required, SdkName = "inputVariableName")]
        public string InputVariableName
        {
            get => _inputVariableName.Value;
            set => _inputVariableName.Value = value;
        }

        /// <summary>
        /// Stored under the property name VariableName, while the SDK name is outputVariableName.
        /// </summary>
        [ModelProperty("VariableName", RetentionType.Required, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Called even when no document is set, in which case the identifier passed is null.
            addUsage(this, MlMappingDocumentId, "Ml mapping document", null);

        }

        public override string GetHelpPageName()
        {
            return "ml-model-call-action";
        }
    }
}
