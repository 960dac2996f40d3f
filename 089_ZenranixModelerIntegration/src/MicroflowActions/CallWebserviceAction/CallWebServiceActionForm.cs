/*
 * A modal editor for a web service call action, assembled from five parts: header and body request
 * parts, result handling, variable source and HTTP configuration. The constructor builds all five,
 * and the variable source part reads the result handling part's store flag and return type through
 * lambdas, so the two parts agree. CollectActionControls resolves the operation once and lays out
 * the operation selector plus tabs for authentication, header, body and response. Choosing another
 * operation writes its identifier and names onto the element and then resets both request parts.
 * OnOKPressed lets every part commit before the base class finishes.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
  public class CallWebServiceActionForm : Zenranix.Modeler.MicroFlows.Actions.MicroflowActionForm<CallWebServiceAction>
  {
    /// <summary>
    /// Kept next to the base class's Element so SelectOperationForm and the HTTP part get the
    /// action itself.
    /// </summary>
    readonly CallWebServiceAction action;
    readonly CallWebServiceRequestPart requestHeader;
    readonly CallWebServiceRequestPart requestBody;
    readonly ResultHandlingFormPart resultHandlingFormPart;
    readonly VariableSourceFormPart variableSourceFormPart;
    readonly HttpConfigurationFormPart httpConfigurationFormPart;

    public CallWebServiceActionForm(CallWebServiceAction action)
      : base(action)
    {
      this.action = action;
      // The flag is true for the header part and false for the body part, the same convention the
      // action uses in PostProcess and Check.
      requestHeader = new CallWebServiceRequestPart(this, true);
      requestBody = new CallWebServiceRequestPart(this, false);
      resultHandlingFormPart = new ResultHandlingFormPart(Element.ResultHandling);
      // The lambdas are evaluated on each call, so the variable source part sees later changes to
      // the store flag and the return type rather than their values at construction.
      variableSourceFormPart = VariableSourceFormPart.New(Element, () => resultHandlingFormPart.StoreInVariable, () => resultHandlingFormPart.GetReturnType(), "", false);
      httpConfigurationFormPart = new HttpConfigurationFormPart(this.action.HttpConfiguration);
    }

    public override void OnShown(Zenranix.Modeler.Utility.UIFramework.Forms.IUIFrameworkForm form)
    {
      // Only the two request parts take part in the shown event.
      requestHeader.OnShown();
      requestBody.OnShown();
    }

    public override bool AlwaysShowValidationIcons
    {
      get { return true; }
    }

    internal OperationInfo FindOperation()
    {
      // Yields null when no imported web service resolves.
      return Element.FindOperation();
    }

    protected override void CollectActionControls(IGroup form)
    {
      // Resolved once and passed to the response tab; it may be null, and GetResultKind receives
      // it unchanged.
      OperationInfo operationInfo = FindOperation();

      GroupBoxSpec serviceGroupBox = form.AddGroupBox("Web service call");
      CollectOperationProperties(serviceGroupBox);

      TabControlSpec tabControl = serviceGroupBox.AddTabControl();
      httpConfigurationFormPart.CollectHttpAuthenticationProperties(tabControl);
      requestHeader.CollectControls(tabControl);
      requestBody.CollectControls(tabControl);
      // The response tab is built from the same operation and result kind that were resolved at
      // the top of this method.
      CollectResponseControls(tabControl, operationInfo, OperationInfo.GetResultKind(operationInfo));
    }

    protected override void CollectOutputControls(IGroup outputGroup)
    {
      resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
      variableSourceFormPart.CollectControls(outputGroup);
      base.CollectOutputControls(outputGroup);
    }

    void CollectOperationProperties(IGroup operationGroup)
    {
      // The selector's value is a snapshot of the element's three fields, and the setter writes
      // all three back.
      operationGroup.AddSelector<ImportedOperationInfo>("Operation", SelectOperation, null)
        .Get(() => new ImportedOperationInfo(Element.ImportedWebServiceId, Element.ServiceName, Element.OperationName))
        .Set(delegate(ImportedOperationInfo v)
        {
          Element.ImportedWebServiceId = v.ImportedWebServiceId;
          Element.ServiceName = v.ServiceName;
          Element.OperationName = v.OperationName;
          // The request parts are reset only after Element already names the new operation.
          requestHeader.ResetHandling();
          requestBody.ResetHandling();
        });
    }

    /// <summary>
    /// Cancelling gives an empty Option. Pressing OK with nothing selected gives an Option holding
    /// a null identifier and empty names, which clears the operation.
    /// </summary>
    Option<ImportedOperationInfo> SelectOperation(ImportedOperationInfo obj)
    {
      using (var dialog = new SelectOperationForm(this.action, obj.ImportedWebServiceId, obj.ServiceName, obj.OperationName))
      {
        if (dialog.ShowDialog() != DialogResult.OK)
          return default(Option<ImportedOperationInfo>);

        var selectedOperation = dialog.SelectedOperation;
        if (selectedOperation == null)
          return new Option<ImportedOperationInfo>(new ImportedOperationInfo(null, "", ""));

        // Three Container steps lead from the operation to the web service, whose Identifier is
        // stored. The operation's direct container supplies the service name.
        var newWsId = selectedOperation.Container.Container.Container;
        var newObj = new ImportedOperationInfo(newWsId.Identifier, selectedOperation.Container.Name, selectedOperation.Name);
        return new Option<ImportedOperationInfo>(newObj);
      }
    }

    void CollectResponseControls(TabControlSpec tabControl, OperationInfo operation, ResultKindEnum resultDataType)
    {
      var responsePage = tabControl.AddTabPage("Response");

      string resultType;
      // Unknown shows an empty box, Void shows "(None)", and Primitive shows the type name. Every
      // other kind, Complex included, shows "Complex XML structure".
      switch (resultDataType)
      {
        case ResultKindEnum.Unknown: resultType = string.Empty; break;
        case ResultKindEnum.Void: resultType = "(None)"; break;
        case ResultKindEnum.Primitive: resultType = operation.PrimitiveReturnType.ToString(); break;
        default: resultType = "Complex XML structure"; break;
      }
      responsePage.AddTextBox("Result type").Get(() => resultType);

      // Mapping controls apply only to a complex result, and the second flag also requires the
      // result to be stored in a variable at the time the controls are collected.
      resultHandlingFormPart.CollectMappingControls(responsePage,
                                                    resultDataType == ResultKindEnum.Complex,
                                                    resultDataType == ResultKindEnum.Complex && resultHandlingFormPart.StoreInVariable);
    }

    public override bool OnOKPressed()
    {
      // Every part commits before the base handler runs, and the base handler's result decides
      // whether the dialog closes.
      httpConfigurationFormPart.BeforeCommit();
      requestHeader.BeforeCommit();
      requestBody.BeforeCommit();
      resultHandlingFormPart.BeforeCommit();
      variableSourceFormPart.BeforeCommit();
      return base.OnOKPressed();
    }
  }
}
