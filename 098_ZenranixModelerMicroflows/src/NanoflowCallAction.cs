/*
 * Defines the flow action that calls a nanoflow and can store its result in a variable. It owns
 * one NanoflowCall for the target and argument mappings. It also holds two undo-aware settings,
 * the return-variable flag and the output name. Check, Variable and HasReturnVariable all depend
 * on whether the callee returns a value and whether the return is used. After insertion into a
 * flow, OnPostInsert refreshes the parameter mappings.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormNavigation.UI;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [AllowedFlows(AllowedIn.Nanoflows)]
    [ModelClass("Microflows", "NanoflowCallAction", SdkName = "Microflows$NanoflowCallAction")]
    public sealed class NanoflowCallAction : MicroflowAction, IMaybeVariableSource, ICallAction<NanoflowCall>, ICallActionWithReturnValue
    {
        public const bool DEFAULT_USE_RETURN_VARIABLE = true;
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<NanoflowCall> _nanoflowCall;
        private readonly UndoAware<bool> _useReturnVariable;
        private readonly UndoAware<string> _outputVariableName;

        public NanoflowCall DocumentCall => NanoflowCall;

        IDocumentCall ICallAction.DocumentCall => NanoflowCall;

        public override LocalizableString GetCaption()
        {
            // NanoflowCall is never null here, because the constructor creates one and the setter
            // rejects null. Only the target identifier may be absent.
            if (!string.IsNullOrEmpty(NanoflowCall.NanoflowId?.Name))
                return Localizations.NotI18n(NanoflowCall.NanoflowId.Name);
            return Localizations.I18nWithContext("Call nanoflow", this.LocalizationContext);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            DocumentCallUtil.Check(
                NanoflowCall, GetMicroflow(), Container, problems);

            // CE8125 is reported only when all three hold: the return is used, the name is empty
            // and the callee's return type is a value. A void callee with an empty name passes.
            if (UseReturnVariable && string.IsNullOrEmpty(OutputVariableName))
            {
                if (DocumentCallUtil.GetCalleeReturnType(NanoflowCall).IsValue)
                {
                    problems
                        .AddError(ProblemDescriptions.CE8125__VARIABLE_NAME_SPECIFIED__NANFLOW_CALL_ACTION)
                        .At(this);
                }
            }
        }

        string ICallActionWithReturnValue.VariableName
        {
            get { return OutputVariableName; }
            set { OutputVariableName = value; }
        }

        public VariableDefinition Variable
        {
            get
            {
                // Yields a definition only for a value-returning callee with the return in use;
                // otherwise null. The name is not required to be non-empty here, unlike in
                // HasReturnVariable.
                if (UseReturnVariable && NanoflowCall.Callee?.ReturnType.IsValue == true)
                {
                    // The pointer reads and writes OutputVariableName, so renaming the variable
                    // through the definition updates this action.
                    return VariableDefinition.New(
                        PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v),
                        NanoflowCall.Callee?.ReturnType ?? DataType.Unknown);
                }

                return null;
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
            DocumentCallUtil.RenameVariable(NanoflowCall, oldName, newName);
        }

        public System.Collections.Generic.IList<string> GetUsedVariables()
        {
            return DocumentCallUtil.GetUsedVariables(NanoflowCall.ParameterMappings);
        }

        public bool HasReturnVariable => UseReturnVariable && !string.IsNullOrEmpty(OutputVariableName);

        protected override bool? HasRuntimeSideEffect => false;

        public override void OnPostInsert()
        {
            base.OnPostInsert();

            var microflow = GetMicroflow();
            // Skipped when the action is not inside a flow. Otherwise the mappings are updated
            // within JustDo on the owning flow.
            if (microflow != null)
            {
                UndoManager.JustDo(microflow, () =>
                {
                    CallActionParameterMappingUpdater.UpdateStatic(DocumentCall);
                });
            }
        }

        public NanoflowCallAction(ActionActivity container)
            : base(container)
        {
            // These defaults match DEFAULT_USE_RETURN_VARIABLE and DEFAULT_OUTPUT_VARIABLE_NAME.
            _nanoflowCall = new UndoAware<NanoflowCall>(this, new NanoflowCall(this));
            _useReturnVariable = new UndoAware<bool>(this, true);
            _outputVariableName = new UndoAware<string>(this, "");
        }

        [ModelProperty("NanoflowCall", RetentionType.Required, SdkName = "nanoflowCall")]
        public NanoflowCall NanoflowCall
        {
            get { return _nanoflowCall.Value; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");
                _nanoflowCall.Value = value;
                // The assigned call is reparented to this action, so its Container always points
                // back here.
                value.Container = this;
            }
        }

        [ModelProperty("UseReturnVariable", RetentionType.Required, SdkName = "useReturnVariable")]
        public bool UseReturnVariable
        {
            get { return _useReturnVariable.Value; }
            set { _useReturnVariable.Value = value; }
        }

        [ModelProperty("OutputVariableName", RetentionType.Required, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get { return _outputVariableName.Value; }
            set { _outputVariableName.Value = value; }
        }
    }
}
