/*
 * The model element for a web service call inside a microflow. Imported service, service name,
 * operation name and both request handlings live in undo-aware fields whose setters run through
 * UndoManager, while result handling and HTTP configuration are plain properties. FindOperation
 * resolves the operation from the imported service and the two names. Check, CollectUsages,
 * Postprocess and the variable members delegate to the HTTP, request and result parts. Properties
 * with Local retention and Old names sit beside the Model ones, and DbLocation is computed rather
 * than stored.
 */
using System.ComponentModel.Design;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
  using System;
  using System.Collections.Generic;

  [UINameAttribute("Call Web Service"), ModelClass("Microflows", "CallWebServiceAction")]
  public partial class CallWebServiceAction : MicroflowAction, IUseVariable, IVariableSource, IResultHandlingContainer, ISearchableAction
  {
    /// <summary>
    /// A new action starts with a null service identifier, empty names and simple request
    /// handlings.
    /// </summary>
    readonly UndoAware<ImportedWebServiceIdentifier> _importedServiceId;
    readonly UndoAware<string> _serviceName;
    readonly UndoAware<string> _operationName;
    readonly UndoAware<RequestHandling> _requestHeaderHandling;
    readonly UndoAware<RequestHandling> _requestBodyHandling;

    public CallWebServiceAction(ActionActivity container) :
      base(container)
    {
      this._importedServiceId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
      this._serviceName = new UndoAware<string>(this, "");
      this._operationName = new UndoAware<string>(this, "");
      // The header and body handlings each start as a separate SimpleRequestHandling, so Texts
      // yields nothing until one is replaced by a CustomRequestHandling.
      this._requestHeaderHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
      this._requestBodyHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
      ResultHandling = new ResultHandling(this);
      HttpConfiguration = new HttpConfiguration(this);
    }

    public ResultHandlingConfig ResultHandlingConfig
    {
      // A new config object is built on every read.
      get { return new ResultHandlingConfig(this); }
    }

    public ImportedWebService ImportedWebService
    {
      // The identifier is resolved again on every read, and FindOperation and Check read it more
      // than once.
      get { return ImportedWebServiceId.ApplyResolve(this); }
    }

    [ModelProperty("HttpConfiguration", RetentionType.Model)]
    public HttpConfiguration HttpConfiguration { get; set; }

    [ModelProperty("ImportedService", RetentionType.Model)]
    public ImportedWebServiceIdentifier ImportedWebServiceId
    {
      get { return _importedServiceId.Value; }
      // The write runs inside UndoManager.PropDo under a short description, so it can be undone.
      set { UndoManager.PropDo(this, "web service", () => _importedServiceId.Value = value); }
    }

    [ModelProperty("ServiceName", RetentionType.Model)]
    public string ServiceName
    {
      get { return _serviceName.Value; }
      set { UndoManager.PropDo(this, "service name", () => _serviceName.Value = value); }
    }

    [ModelProperty("OperationName", RetentionType.Model)]
    public string OperationName
    {
      get { return _operationName.Value; }
      set { UndoManager.PropDo(this, "operation name", () => _operationName.Value = value); }
    }

    [ModelProperty("OverrideLocation", RetentionType.Local)]
    public bool OldOverrideLocation { get; set; }

    [ModelProperty("CustomLocation", RetentionType.Local)]
    public MicroFlowExpression OldCustomLocation { get; set; }

    [ModelProperty("Location", RetentionType.Database)]
    protected string DbLocation
    {
      // Prefixing with "" turns a null location into an empty string and otherwise uses the
      // expression's ToString.
      get { return "" + GetLocation(FindOperation()); }
    }

    MicroFlowExpression GetLocation(OperationInfo operation)
    {
      return HttpConfiguration.GetLocation(operation);
    }

    [ModelProperty("UseHttpAuthentication", RetentionType.Local)]
    public bool OldUseHttpAuthentication { get; set; }

    [ModelProperty("HttpAuthenticationUserName", RetentionType.Local)]
    public MicroFlowExpression OldHttpAuthenticationUserName { get; set; }

    [ModelProperty("HttpAuthenticationPassword", RetentionType.Local)]
    public MicroFlowExpression OldHttpAuthenticationPassword { get; set; }



    [ModelProperty("RequestHeaderHandling", RetentionType.Model)]
    public RequestHandling RequestHeaderHandling
    {
      get { return _requestHeaderHandling.Value; }
      set { UndoManager.PropDo(this, "request header handling", () => _requestHeaderHandling.Value = value); }
    }

    [ModelProperty("RequestBodyHandling", RetentionType.Model)]
    public RequestHandling RequestBodyHandling
    {
      get { return _requestBodyHandling.Value; }
      set { UndoManager.PropDo(this, "request body handling", () => _requestBodyHandling.Value = value); }
    }

    [ModelProperty("NewResultHandling", RetentionType.Model)]
    public ResultHandling ResultHandling { get; set; }

    [ModelProperty("ResultHandling", RetentionType.Local)]
    public OldResultHandlingEnum OldResultHandling { get; set; }

    [ModelProperty("ReturnValueMapping", RetentionType.Local)]
    public ImportMappingIdentifier OldReturnValueMappingId { get; set; }

    [ModelProperty("ParameterVariableName", RetentionType.Local)]
    public string OldParameterVariableName { get; set; }

    [ModelProperty("ResultVariableName", RetentionType.Local)]
    public string OldResultVariableName { get; set; }


    [CanBeNull]
    public OperationInfo FindOperation()
    {
      if (ImportedWebService == null)
        return null;
      return ImportedWebService.FindOperation(ServiceName, OperationName);
    }

    public MicroFlowExpressionContext GetMicroFlowExpressionContext()
    {
      // Expressions in this context see the action's scope variables and are typed as String.
      return new MicroFlowExpressionContext(this, true, ScopeVariables, DataType.String);
    }

    public override string GetCaption()
    {
      string caption = "Call web service";
      // For example, an operation named GetOrder gives "Call web service 'GetOrder'", while an
      // empty or null name leaves the plain caption.
      if (!String.IsNullOrEmpty(OperationName))
        caption += String.Format(" '{0}'", OperationName);
      return caption;
    }

    public override void Postprocess()
    {
      base.Postprocess();
      // The header handling gets true and the body handling gets false, matching Check.
      RequestHeaderHandling.PostProcess(true);
      RequestBodyHandling.PostProcess(false);
    }


    public override void CollectUsages(Usages usages)
    {
      usages.AddUsage(this, ImportedWebServiceId, "");
      HttpConfiguration.CollectUsages(usages);
      RequestHeaderHandling.CollectUsages(usages);
      RequestBodyHandling.CollectUsages(usages);
      ResultHandling.CollectUsages(usages);
    }

    public override void Check(Problems problems)
    {
      // Checking stops at the first missing piece: no service gives one error, and an unknown
      // operation gives another.
      if (ImportedWebService == null)
      {
        problems.AddError("Web service not specified.").At(this);
        return;
      }

      var operation = ImportedWebService.FindOperation(ServiceName, OperationName);
      if (operation == null)
      {
        problems.AddError("Operation '{0}' does not exist in {1}.", OperationName, ImportedWebService.TypeAndName(true, true)).At(this);
        return;
      }

      HttpConfiguration.Check(problems);
      // HTTP settings are checked even when the operation's grand-container is invalid, but
      // request and result checks are then skipped.
      if (!operation.Container.Container.IsValid)
        return;

      RequestHeaderHandling.Check(problems, operation, true);
      RequestBodyHandling.Check(problems, operation, false);

      var resultKind = OperationInfo.GetResultKind(operation);

      // A mapping is checked only for a complex result, and the variable requirement also needs
      // StoreInVariable.
      ResultHandling.Check(problems, resultKind == ResultKindEnum.Complex,
        ResultHandling.StoreInVariable && resultKind == ResultKindEnum.Complex);
    }

    #region Implementation of IUsesVariable

    public string VariableName
    {
      get { return ResultHandling.ResultVariableName; }
      // Renaming keeps the current store flag and changes only the variable name.
      set { ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value); }
    }

    public DataType VariableDataType
    {
      get { return ResultHandling.VariableDataType; }
    }
    #endregion

    public override string GetHelpPageName()
    {
      return "Call+Web+Service";
    }

    public IEnumerable<string> Texts
    {
      // Yields the header template first, then the body template, so there are between zero and
      // two texts.
      get
      {
        var customHeader = RequestHeaderHandling as CustomRequestHandling;
        if (customHeader != null)
          yield return customHeader.Template.Text;

        var customBody = RequestBodyHandling as CustomRequestHandling;
        if (customBody != null)
          yield return customBody.Template.Text;
      }
    }
  }
}
