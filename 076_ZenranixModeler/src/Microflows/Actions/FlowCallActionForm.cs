/*
 * Shared editing form for actions that call another flow; subclasses supply the flow-specific
 * selector. CollectControls builds an Action group, with the subclass controls and a parameter
 * grid, and an Output group. The Output group shows the target's return type and, for a non-void
 * target, the return variable choice. The parameter name-to-type map is refilled on every build
 * and read by the grid's Type column and by the argument editor. When shown, the form updates
 * mappings that no longer match the target's parameters.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Common.Util;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows.Actions
{
    public abstract class FlowCallActionForm<TFlowCall, TFlowType>
        : DocumentObjectForm<IFlowCallAction<TFlowCall, TFlowType>>
        where TFlowCall : IFlowCall<TFlowType>
        where TFlowType : IMicroflowBase
    {

        private readonly Image editIcon = Icons.Edit;

        /// <summary>
        /// Filled by CollectControls from the current target's parameters; names not found, as with
        /// no target at all, read as DataType.Unknown.
        /// </summary>
        private readonly Dictionary<string, DataType> parameterTypes = new Dictionary<string, DataType>();
        private readonly IList<Variable> scopeVariables;
        private readonly VariableSourceFormPart variableSourceFormPart;
        protected readonly IFlowCallActionParameterMappingUpdater actionParameterMappingUpdater;

        protected FlowCallActionForm(IFlowCallAction<TFlowCall, TFlowType> action, IList<Variable> scopeVariables)
            : base(action)
        {
            this.scopeVariables = scopeVariables;
            actionParameterMappingUpdater = DIContainer.ServiceLocator.Resolve<IFlowCallActionParameterMappingUpdater>();
            // The return variable part is active only while the target returns a non-void value
            // and the action uses its return variable. Its type follows the target's return type,
            // or Unknown with no target.
            variableSourceFormPart = VariableSourceFormPart.New(action,
                PointerUtil.New(() => action.VariableName, v => action.VariableName = v),
                () => CanReturnValue(action.FlowCall.TargetFlow) && Element.UseReturnVariable,
                () => action.FlowCall.TargetFlow?.ReturnType ?? DataType.Unknown);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // Mappings are updated and the form rebuilt before the message, so the dialog appears
            // over the corrected grid.
            if (!FlowCallUtil.CheckParameters(Element.FlowCall))
            {
                actionParameterMappingUpdater.Update<TFlowCall, TFlowType>(Element.FlowCall);
                form.RebuildContents();
                Dialogs.Info("The parameter mappings have been updated because the " + Description.Type(Element.FlowCall.TargetFlow, true) + " was changed.");
            }
        }

        protected abstract void CreateFlowSpecificControls(IGroup mainGroup, IGroup actionGrp);

        public override string Title
        {
            get { return Element.FlowCall.Title; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec actionGrp = grp.AddGroupBox("Action");
            CreateFlowSpecificControls(grp, actionGrp);
            // Cleared first because CollectControls runs again on each rebuild, and Dictionary.Add
            // throws on a name already present.
            parameterTypes.Clear();
            TFlowType flow = Element.FlowCall.TargetFlow;
            flow?.GetParameters().ForEach(p => parameterTypes.Add(p.Identifier.Name, p.Type));
            actionGrp.AddGrid("Parameters", () => Element.FlowCall.ParameterMappings, InitGrid, 300).Resizable();

            GroupBoxSpec resultGrp = grp.AddGroupBox("Output");

            resultGrp.AddTextBox("Return type", readOnly: true).Get(() => flow?.ReturnType.ToString() ?? string.Empty);
            if (CanReturnValue(flow))
            {
                resultGrp.AddRadioButtonsBool("Use return variable", "Yes", "No").Get(() => Element.UseReturnVariable).Set(v => Element.UseReturnVariable = v).DefaultValue(true);
                // Read while the controls are collected, so whether the variable controls appear
                // follows the value at the last build.
                if (Element.UseReturnVariable)
                {
                    variableSourceFormPart.CollectControls(resultGrp);
                }
            }
        }

        private void InitGrid(IGridConfig<IParameterMapping> config)
        {
            config.AddTextColumn("Name", 50, p => p.ParameterId.Name).Editable(p => false);
            config.AddTextColumn("Type", 50, p => parameterTypes.GetOrDefault(p.ParameterId.Name, DataType.Unknown).ToString()).Editable(p => false);
            config.AddTextColumn("Argument", 50, p => p.Argument == null ? "" : p.Argument.ToString().Replace(Environment.NewLine, " "));
            config.AddToolEditButton(EditArgument, "Edit").Image(editIcon).Caption("Edit parameter value");
        }

        private static bool CanReturnValue(IMicroflowBase flow) => flow != null && !flow.ReturnType.Equals(DataType.Void);

        public override bool OnOKPressed()
        {
            // If the return variable part refuses, the base OK handling is not run.
            return variableSourceFormPart.BeforeCommit() && base.OnOKPressed();
        }

        private void EditArgument(IParameterMapping parameterMapping)
        {
            DataType type = parameterTypes.GetOrDefault(parameterMapping.ParameterId.Name, DataType.Unknown);
            // The argument is edited against the calling flow's variables in scope and the
            // parameter's expected type, and it changes only when the editor closes with OK.
            using (var f = new EditExpressionForm($"Argument for parameter '{parameterMapping.ParameterId.Name}' ({type})", Element.GetMicroflow().CreateExpressionContext(scopeVariables, type), parameterMapping.Argument))
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                parameterMapping.Argument = f.Expression;
            }
        }

    }
}
