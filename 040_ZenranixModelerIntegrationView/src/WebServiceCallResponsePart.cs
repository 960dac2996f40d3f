/*
 * Builds the SOAP Response tab for a web service call action, showing either a label explaining
 * the selected operation's result kind or the import mapping form, followed by an output group for
 * the result variable. The constructor keeps one import mapping call in a field so that it
 * persists across repeated CollectControls calls. Each CollectControls call resets the action's
 * result handling and reattaches that call only for complex results with a chosen mapping.
 * OnOKPressed leaves validation to the variable part.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.Integration.MicroflowActions;
namespace Zenranix.Modeler.Integration.View
{
    public class WebServiceCallResponsePart
    {
        private readonly WebServiceCallAction action;
        private readonly ImportMappingCallFormPart importMappingCallFormPart;
        private readonly StoreInVariablePart storeInVariablePart;
        private readonly ImportMappingCall importMappingCall;
        public WebServiceCallResponsePart(WebServiceCallAction action)
        {
            this.action = action;
            // If the action has no import mapping call yet, a new one built on its result handling
            // is kept here without being assigned to the action; CollectControls decides later
            // whether to attach it.
            importMappingCall = action.ResultHandling.ImportMappingCall ?? new ImportMappingCall(action.ResultHandling);
            importMappingCallFormPart = new ImportMappingCallFormPart(importMappingCall, false);
            storeInVariablePart = new StoreInVariablePart(action);
        }
        public void CollectControls(TabControlSpec tabControl)
        {
            IOperationInfo operationInfo = action.FindOperation();
            TabPageSpec tabPageSpec = tabControl.AddTabPage("SOAP Response");
            // Without an operation only the hint is shown: the result handling is left untouched
            // and no output group is added.
            if (operationInfo == null)
            {
                tabPageSpec.AddLabel("Please select an operation before reading the SOAP Response.");
                return;
            }
            ResultKindEnum resultKind = OperationInfo.GetResultKind(operationInfo);
            // The return type is refreshed and the mapping call cleared on every call, so
            // switching from a complex to a void or primitive operation leaves no stale mapping on
            // the action.
            action.ResultHandling.VariableDataType = action.GetReturnType();
            action.ResultHandling.ImportMappingCall = null;
            switch (resultKind)
            {
                case ResultKindEnum.Void:
                    tabPageSpec.AddLabel("The operation is a one-way operation. There will be no SOAP response and you cannot set an output variable");
                    break;
                case ResultKindEnum.Primitive:
                    tabPageSpec.AddLabel(string.Format("The operation returns a primitive type ({0}). You do not need to use an import mapping.", action.ResultHandling.VariableDataType));
                    break;
                case ResultKindEnum.Complex:
                    // The kept call is attached only once a mapping has been picked, but the form
                    // is shown either way so the user can pick one.
                    if (importMappingCall.MappingId != null)
                    {
                        action.ResultHandling.ImportMappingCall = importMappingCall;
                    }
                    importMappingCallFormPart.CollectControls(tabPageSpec);
                    break;
                default:
                    tabPageSpec.AddLabel("The operation returns a complex XML string. Use an import mapping to create objects from the response.");
                    break;
            }
            GroupBoxSpec groupBox = tabPageSpec.AddGroupBox("Output");
            // Reached for every result kind once an operation exists, including the one-way case.
            storeInVariablePart.CollectControls(groupBox, null);
        }
        public Zenranix.Modeler.Utility.Result OnOKPressed()
        {
            return storeInVariablePart.OnOKPressed();
        }
    }
}
