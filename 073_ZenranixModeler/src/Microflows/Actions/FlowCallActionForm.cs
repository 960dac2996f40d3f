/*
 * Builds the properties dialog for an action that calls a nanoflow or microflow. The dialog has a
 * selector for the target flow, a grid of parameter mappings with an expression editor for each
 * argument, and output settings for the returned value. CollectControls fills parameterTypes from
 * the current target flow, and the grid's Type column and EditArgument read from that dictionary.
 * Choosing a new target, or opening the form when the mappings no longer match the flow's
 * parameters, runs the mapping updater. On OK, the return-variable part must accept its input
 * before the base form commits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class FlowCallActionForm<TFlowCall, TFlowType> : DocumentObjectForm<IFlowCallAction<TFlowCall, TFlowType>>
        where TFlowCall : IFlowCall<TFlowType>
        where TFlowType : IMicroflowBase
    {
        private readonly IList<Variable> scopeVariables;
        private readonly VariableSourceFormPart variableSourceFormPart;
        /// <summary>
        /// Maps each parameter name to its type, taken from the target flow. Names not found fall
        /// back to DataType.Unknown.
        /// </summary>
        private readonly Dictionary<string, DataType> parameterTypes = new Dictionary<string, DataType>();
        private readonly IFlowCallActionParameterMappingUpdater actionParameterMappingUpdater;
        private readonly Eto.Drawing.Image editIcon = Theming.EtoIcons.Edit;

        public FlowCallActionForm(IFlowCallAction<TFlowCall, TFlowType> action, IList<Variable> scopeVariables) : base(action)
        {
            this.scopeVariables = scopeVariables;
            actionParameterMappingUpdater = ServiceLocator.Resolve<IFlowCallActionParameterMappingUpdater>();

            // The predicate holds only when the target flow returns a non-void type and
            // UseReturnVariable is set. With no target flow, the type callback yields
            // DataType.Unknown.
            variableSourceFormPart = VariableSourceFormPart.New(
                action,
                PointerUtil.New(() => action.VariableName, v => action.VariableName = v),
                () => CanReturnValue(action.FlowCall.TargetFlow) && Element.UseReturnVariable,
                () => action.FlowCall.TargetFlow?.ReturnType ?? DataType.Unknown
            );
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // If the stored mappings fail CheckParameters against the target flow, they are
            // brought in line, the form contents are rebuilt and the user is told why.
            if (!FlowCallUtil.CheckParameters(Element.FlowCall))
            {
                actionParameterMappingUpdater.Update<TFlowCall, TFlowType>(Element.FlowCall);
                form.RebuildContents();

                Dialogs.Info($"The parameter mappings have been updated because the {Description.Type(Element.FlowCall.TargetFlow, true)} was changed.");
            }
        }


        public override string Title => Element.FlowCall.Title;

        public override string HelpPageName => Element.FlowCall.GetHelpPageName();


        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var action = grp.AddGroupBox("Action");

            // Only these two action shapes get a flow selector. Any other type argument still gets
            // the parameter grid and the output group.
            switch (Element)
            {
                case IFlowCallAction<NanoflowCall, Nanoflow> nanoflowAction:
                    action.AddIdentifierSelector<NanoflowIdentifier, Nanoflow>(Element, "Nanoflow",
                            current => CommonSelectors.SelectNanoflow(Element, current, new List<NameAndType>(), DataType.Void))
                        .Get(() => Element.FlowCall.TargetFlow?.Identifier as NanoflowIdentifier)
                        .Set(v =>
                        {
                            nanoflowAction.FlowCall.NanoflowId = v;
                            // Updating the mappings right after the id changes keeps the parameter
                            // list matched to the newly chosen flow.
                            actionParameterMappingUpdater.Update<TFlowCall, TFlowType>(Element.FlowCall);
                        });
                    break;
                case IFlowCallAction<MicroflowCall, IMicroflow> microflowAction:
                    action.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(Element, "Microflow",
                            current => CommonSelectors.SelectMicroflow(Element, current, new List<NameAndType>(), DataType.Void, ModuleCategory.SystemAndAppStoreAndUser))
                        .Get(() => microflowAction.FlowCall.MicroflowId)
                        .Set(v =>
                        {
                            microflowAction.FlowCall.MicroflowId = v;
                            actionParameterMappingUpdater.Update<TFlowCall, TFlowType>(Element.FlowCall);
                        });
                    break;
            }

            // The dictionary is cleared first so that entries from a previously shown flow do not
            // linger. With no target flow it stays empty, so every Type cell reads Unknown.
            parameterTypes.Clear();
            var flow = Element.FlowCall.TargetFlow;
            flow?.GetParameters().ForEach(p => parameterTypes.Add(p.Identifier.Name, p.Type));

            action.AddGrid("Parameters",
                    () => Element.FlowCall.ParameterMappings,
                    InitGrid,
                    300)
                .Resizable();

            var output = grp.AddGroupBox("Output");
            output.AddTextBox("Return type")
                .Get(() => flow?.ReturnType.ToString() ?? string.Empty);

            // For example, a flow returning Boolean shows the Yes/No choice. A Void flow or a
            // missing flow shows only the return type box, which is empty when the flow is
            // missing.
            if (CanReturnValue(flow))
            {
                output.AddRadioButtonsBool(
                        "Use return variable",
                        "Yes",
                        "No"
                    )
                    .Get(() => Element.UseReturnVariable)
                    .Set(v => Element.UseReturnVariable = v)
                    .DefaultValue(true);

                // The variable controls are added only if UseReturnVariable is true at the moment
                // the controls are collected.
                if (Element.UseReturnVariable)
                {
                    variableSourceFormPart.CollectControls(output);
                }
            }
        }

        private void InitGrid(IEtoGridConfig<IParameterMapping> config)
        {
            config.AddTextColumn("Name", 50, p => p.ParameterId.Name)
                .Editable(p => false);

            config.AddTextColumn("Type", 50, p => parameterTypes.GetOrDefault(p.ParameterId.Name, DataType.Unknown).ToString())
                .Editable(p => false);

            // Line breaks become spaces so a multi-line expression fits one grid row. A null
            // argument shows as an empty cell.
            config.AddTextColumn("Argument", 50, p => p.Argument == null ? "" : p.Argument.ToString().Replace(Environment.NewLine, " "));

            config.AddToolEditButton(EditArgument, "Edit")
                .Image(editIcon)
                .Caption("Edit parameter value");
        }

        private static bool CanReturnValue(IMicroflowBase flow)
        {
            // Having no target flow counts the same as a void return.
            if (flow == null) return false;
            return !flow.ReturnType.Equals(DataType.Void);
        }


        public override bool OnOKPressed()
        {
            // The && short-circuits, so if BeforeCommit rejects the input, the base OK handling
            // never runs.
            return variableSourceFormPart.BeforeCommit() && base.OnOKPressed();
        }

        private void EditArgument(IParameterMapping parameterMapping)
        {
            // The type comes from the dictionary filled in CollectControls, so it reflects the
            // flow as of the last rebuild.
            var parameterType = parameterTypes.GetOrDefault(parameterMapping.ParameterId.Name, DataType.Unknown);

            // The expression context uses the enclosing scope's variables and the parameter's
            // expected type. The using block disposes the dialog.
            using (var dialog = new EditExpressionForm(
                $"Argument for parameter '{parameterMapping.ParameterId.Name}' ({parameterType})",
                Element.GetMicroflow().CreateExpressionContext(scopeVariables, parameterType),
                parameterMapping.Argument
            ))
            {
                // Cancelling leaves the existing argument untouched.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    parameterMapping.Argument = dialog.Expression;
                }
            }
        }
    }
}
