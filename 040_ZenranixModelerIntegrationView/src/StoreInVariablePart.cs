/*
 * Builds the output section of a microflow action form: a yes/no choice for storing the result
 * and, when storing, a type control and output variable controls bound to the action's
 * VariableName. The OK check is delegated to the output variable part.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration.View
{
    public class StoreInVariablePart
    {
        private readonly IHandlesMicroflowResult action;
        private readonly OutputVariableFormPart outputVariableFormPart;

        public StoreInVariablePart(IHandlesMicroflowResult action)
        {
            this.action = action;
            // The pointer reads and writes action.VariableName directly, so the output variable
            // part edits the action itself.
            this.outputVariableFormPart = new OutputVariableFormPart(action.GetMicroflow(), PointerUtil.New(() => action.VariableName, v => action.VariableName = v));
        }

        public void CollectControls(IGroup outputGroup, Action<IGroup> addTypeControl = null)
        {
            // Toggling keeps the current result variable name.
            outputGroup.AddRadioButtonsBool("Store in variable", "Yes", "No").Get(() => action.ResultHandling.StoreInVariable).Set(v => action.ResultHandling.SetStoreInVariable(v, action.ResultHandling.ResultVariableName));
            // This is read once, when the controls are collected, so the type and variable
            // controls appear only if storing was already on then.
            if (action.ResultHandling.StoreInVariable)
            {
                if (addTypeControl == null)
                {
                    // Without a caller-supplied control, the type is shown in a read-only text
                    // box.
                    outputGroup.AddTextBox("Type").Get(() => action.ResultHandling.VariableDataType.ToString()).Editable(false);
                }
                else
                {
                    addTypeControl(outputGroup);
                }
                outputVariableFormPart.CollectControls(outputGroup);
            }
        }

        public Result OnOKPressed()
        {
            return outputVariableFormPart.OnOKPressed();
        }

    }
}
