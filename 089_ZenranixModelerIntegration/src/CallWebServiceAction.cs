/*
 * Models a microflow activity that calls one operation of an imported web service, chosen by a
 * service reference plus a service name and an operation name. Several settings sit in UndoAware
 * holders and are changed through UndoManager.PropDo, so each edit becomes a labelled undoable
 * step. FindOperation resolves the referenced service and looks up the operation by the two names.
 * DbLocation, OneWay and Check all go through that lookup, so their results change whenever the
 * service or either name changes. Renaming variables, collecting variable usages and validation
 * are each passed in turn to the HTTP configuration, the header and body request handling, and the
 * result handling.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using System.Xml;
using System.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Stored as model class "CallWebServiceAction" in the Microflows category; the variable it
  /// defines is the result variable held by ResultHandling (see VariableName).
  /// </summary>
  [ModelClass("Microflows", "CallWebServiceAction")]
  [UIName("Call Web Service")]
  public class CallWebServiceAction : MicroflowAction, IUseVariable, IVariableSource, IHasTasks, IResultHandlingContainer, ISearchableAction, IHasUsages
  {
    /// <summary>
    /// Sets every UndoAware field to its default: no service, empty service and operation names,
    /// simple handling for header and body, timeout switched off with 30 stored, and null values
    /// left out. The fields are readonly, so this is the only place they can be assigned.
    /// </summary>
    public CallWebServiceAction(ActionActivity container)
      : base(container)
    {
      _importedServiceId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
      _serviceName = new UndoAware<string>(this, "");
      _operationName = new UndoAware<string>(this, "");
      // Header and body get separate SimpleRequestHandling instances; Postprocess and Check tell
      // them apart with a true/false flag.
      _requestHeaderHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
      _requestBodyHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
      _useRequestTimeOut = new UndoAware<bool>(this, false);
      // The stored timeout only matters while UseRequestTimeOut is true; see RequestTimeOut.
      _timeOut = new UndoAware<int>(this, 30);
      _sendNullValueChoice = new UndoAware<NullValueOption>(this, NullValueOption.LeaveOutElement);
      this.ResultHandling = new ResultHandling(this);
      this.HttpConfiguration = new HttpConfiguration(this);
      _isValidationRequired = new UndoAware<bool>(this, false);
    }

    ResultHandlingConfig IResultHandlingContainer.ResultHandlingConfig
    {
      get
      {
        // A new ResultHandlingConfig is built on every read, so two reads return two separate
        // instances.
        return new ResultHandlingConfig(this);
      }
    }
    private readonly UndoAware<ImportedWebServiceIdentifier> _importedServiceId;

    public IImportedWebService ImportedWebService
    {
      get
      {
        // Resolved again on every read; FindOperation, Check and RegisterTasks treat a null result
        // as "no service selected".
        return ImportedWebServiceId.Resolve<IImportedWebService>(this);
      }
    }

    [ModelProperty("HttpConfiguration", RetentionType.SessionOnly)]
    public HttpConfiguration HttpConfiguration { get; set; }

    [ModelProperty("ImportedService", RetentionType.SessionOnly)]
    public ImportedWebServiceIdentifier ImportedWebServiceId
    {
      get { return _importedServiceId.Value; }
      // PropDo runs the assignment as an undoable step labelled "web service".
      set { UndoManager.PropDo(this, "web service", () => _importedServiceId.Value = value); }
    }

    private readonly UndoAware<string> _serviceName;

    [ModelProperty("ServiceName", RetentionType.SessionOnly)]
    public string ServiceName
    {
      get { return _serviceName.Value; }
      set { UndoManager.PropDo(this, "service name", () => _serviceName.Value = value); }
    }

    private readonly UndoAware<string> _operationName;

    [ModelProperty("OperationName", RetentionType.SessionOnly)]
    public string OperationName
    {
      get { return _operationName.Value; }
      set { UndoManager.PropDo(this, "operation name", () => _operationName.Value = value); }
    }

    
    /// <summary>
    /// Legacy location override kept as ModelOnly; the location used now comes from
    /// HttpConfiguration through GetLocation.
    /// </summary>
    [ModelProperty("OverrideLocation", RetentionType.ModelOnly)]
    public bool OldOverrideLocation { get; set; }

    [ModelProperty("CustomLocation", RetentionType.ModelOnly)]
    public MicroflowExpression OldCustomLocation { get; set; }
    

    [ModelProperty("Location", RetentionType.SessionAndDatabase)]
    protected string DbLocation { get { return "" + GetLocation(FindOperation()); } }

    private readonly UndoAware<bool> _isValidationRequired;

    [ModelProperty("IsValidationRequired", RetentionType.SessionOnly)]
    public bool IsValidationRequired
    {
      get { return _isValidationRequired.Value; }
      set { _isValidationRequired.Value = value; }
    }

    private MicroflowExpression GetLocation(IOperationInfo operation)
    {
      return HttpConfiguration.GetLocation(operation);
    }

    /// <summary>
    /// Legacy HTTP authentication settings kept as ModelOnly; compare the HttpConfiguration members
    /// that IntroduceHttpConfigurationConversion fills from values of this kind.
    /// </summary>
    [ModelProperty("UseHttpAuthentication", RetentionType.ModelOnly)]
    public bool OldUseHttpAuthentication { get; set; }

    [ModelProperty("HttpAuthenticationUserName", RetentionType.ModelOnly)]
    public MicroflowExpression OldHttpAuthenticationUserName { get; set; }

    [ModelProperty("HttpAuthenticationPassword", RetentionType.ModelOnly)]
    public MicroflowExpression OldHttpAuthenticationPassword { get; set; }

    private readonly UndoAware<RequestHandling> _requestHeaderHandling;

    [ModelProperty("RequestHeaderHandling", RetentionType.SessionOnly)]
    public RequestHandling RequestHeaderHandling
    {
      get { return _requestHeaderHandling.Value; }
      set { UndoManager.PropDo(this, "request header handling", () => _requestHeaderHandling.Value = value); }
    }

    private readonly UndoAware<RequestHandling> _requestBodyHandling;

    [ModelProperty("RequestBodyHandling", RetentionType.SessionOnly)]
    public RequestHandling RequestBodyHandling
    {
      get { return _requestBodyHandling.Value; }
      set { UndoManager.PropDo(this, "request body handling", () => _requestBodyHandling.Value = value); }
    }

    /// <summary>
    /// Current result handling, not wrapped in UndoAware; the ModelOnly members below hold the
    /// older result settings.
    /// </summary>
    [ModelProperty("NewResultHandling", RetentionType.SessionOnly)]
    public ResultHandling ResultHandling { get; set; }

    /// <summary>
    /// <strong>Replaced by NewResultHandling</strong>
    /// </summary>
    [ModelProperty("ResultHandling", RetentionType.ModelOnly)]
    public OldResultHandlingEnum OldResultHandling { get; set; }

    [ModelProperty("ReturnValueMapping", RetentionType.ModelOnly)]
    public ImportMappingIdentifier OldReturnValueMappingId { get; set; }

    [ModelProperty("ParameterVariableName", RetentionType.ModelOnly)]
    public string OldParameterVariableName { get; set; }

    [ModelProperty("ResultVariableName", RetentionType.ModelOnly)]
    public string OldResultVariableName { get; set; }

    private readonly UndoAware<bool> _useRequestTimeOut;

    [ModelProperty("UseRequestTimeOut", RetentionType.DatabaseOnly)]
    public bool UseRequestTimeOut
    {
      get { return _useRequestTimeOut.Value; }
      set { UndoManager.PropDo(this, "use request timeout", () => _useRequestTimeOut.Value = value); }
    }

    private readonly UndoAware<int> _timeOut;

    [ModelProperty("TimeOut", RetentionType.DatabaseOnly)]
    public int TimeOut
    {
      get { return _timeOut.Value; }
      set { UndoManager.PropDo(this, "use request timeout", () => _timeOut.Value = value); }
    }

    /// <summary>
    /// Combines the two DatabaseOnly settings into one SessionAndDatabase value.
    /// </summary>
    [ModelProperty("RequestTimeOut", RetentionType.SessionAndDatabase)]
    public int RequestTimeOut
    {
      get
      {
        // With UseRequestTimeOut false and TimeOut 30 this gives 0; with UseRequestTimeOut true it
        // gives 30.
        return !UseRequestTimeOut ? 0 : TimeOut;
      }
    }

    [ModelProperty("OneWay", RetentionType.SessionAndDatabase)]
    public bool OneWay
    {
      get
      {
        // False both for a two-way operation and when the service or operation cannot be found.
        IOperationInfo operation = FindOperation();
        return operation != null && operation.IsOneWay;
      }
    }

    private readonly UndoAware<NullValueOption> _sendNullValueChoice;

    [ModelProperty("SendNullValueChoice", RetentionType.SessionOnly)]
    public NullValueOption SendNullValueChoice
    {
      get { return _sendNullValueChoice.Value; }
      set { UndoManager.PropDo(this, "use send null value choice", () => _sendNullValueChoice.Value = value); }
    }

    public override void Edit()
    {
      ViewParameters pars = new ViewParameters();
      pars.AddParameter("CallWebServiceAction", this);
      // Opens the CallWebServiceAction view with this action passed under the same parameter name.
      ViewFactory.CreateView(ViewType.CallWebServiceAction, pars);
    }

    public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, System.Drawing.Point location)
    {
      // Header, body and result handling each add their own entries to one shared "Go to mapping"
      // menu.
      TaskRegistry mappingTasks = registry.RegisterMenu(registry.RegisterCategory("Mapping", 25f), "Go to mapping");
      RequestHeaderHandling.RegisterGoToContextMenuItems(mappingTasks, "header");
      RequestBodyHandling.RegisterGoToContextMenuItems(mappingTasks, "body");
      ResultHandling.RegisterGotoContextMenuItems(mappingTasks);

      // The "Go to web service" action is registered even when no service is resolved;
      // Result.Conditional attaches the "No web service selected" reason in that case.
      Result accessible = Result.Conditional(ImportedWebService != null, "No web service selected");
		var wsImage = ImageRegistry.Get(typeof(ImportedWebService));
      registry.RegisterAction("Go to web service",
        () => ImportedWebService.Edit(), registry.RegisterCategory("Web service", 24f), accessible, wsImage);
    }

    /// <summary>
    /// Adds an entry labelled "For " plus forWhat, so "body" gives "For body", with no category;
    /// when mapping is null it carries the reason "No mapping selected".
    /// </summary>
    public static void RegisterOpenMappingItem(TaskRegistry registry, IDocument mapping, string forWhat)
    {
      Result accessible = Result.Conditional(mapping != null, "No mapping selected");
      registry.RegisterAction("For " + forWhat, () => mapping.Edit(), null, accessible);
    }

    /// <summary>
    /// Passes the rename to each of the four parts that hold expressions or variable names; the
    /// action keeps no variable names of its own.
    /// </summary>
    public void RenameVariable(string oldName, string newName)
    {

      HttpConfiguration.RenameVariable(oldName, newName);
      RequestHeaderHandling.RenameVariable(oldName, newName);
      RequestBodyHandling.RenameVariable(oldName, newName);
      ResultHandling.RenameVariable(oldName, newName);
    }

    /// <summary>
    /// Collects usages from the same four parts in the same order as RenameVariable; this method
    /// removes no duplicates itself.
    /// </summary>
    public IList<string> GetUsedVariables()
    {
      var list = new List<string>();
      list.AddRange(HttpConfiguration.UsedVariables);
      RequestHeaderHandling.CollectVariableUsages(list);
      RequestBodyHandling.CollectVariableUsages(list);
      ResultHandling.GetUsedVariables(list);
      return list;
    }

    [CanBeNull  ]
    public IOperationInfo FindOperation()
    {
      if (ImportedWebService == null)
        return null;
      return ImportedWebService.FindOperation(ServiceName, OperationName);
    }

    public MicroflowExpressionContext GetMicroflowExpressionContext()
    {
      // Expression context built from the variables in scope, with String as its data type.
      return new MicroflowExpressionContext(this, true, ScopeVariables, DataType.String);
    }

    public override string GetCaption()
    {
      // An OperationName of "GetQuote" gives "Call web service 'GetQuote'"; a null or empty name
      // leaves the plain caption.
      string caption = "Call web service";
      if (!string.IsNullOrEmpty(OperationName))
        caption += string.Format(" '{0}'", OperationName);
      return caption;
    }

    public override void Postprocess()
    {
      base.Postprocess();
      // true marks the header and false the body, matching the flags passed to Check.
      this.RequestHeaderHandling.PostProcess(true);
      this.RequestBodyHandling.PostProcess(false);
    }

    void IHasUsages.CollectUsages(UsagesInfo usages)
    {
      // Only the service reference is reported; operation names and mappings are not added here.
      usages.AddUsage(this, ImportedWebServiceId);
    }

    /// <summary>
    /// Stops at the first missing piece: first no service, then no matching operation. The HTTP
    /// configuration is checked only after both are found.
    /// </summary>
    public override void Check(IProblems problems)
    {
      if (ImportedWebService == null)
      {
        problems.AddError("Web service not specified.").At(this);
        return;
      }

      IOperationInfo operation = ImportedWebService.FindOperation(ServiceName, OperationName);
      if (operation == null)
      {
        problems.AddError("Operation '{0}' does not exist in {1}.", OperationName, ImportedWebService.TypeAndName()).At(this);
        return;
      }

      HttpConfiguration.Check(problems);

      // If the operation's container's container reports invalid, header, body and result checks
      // are skipped, and only problems from HttpConfiguration have been reported.
      if (!operation.Container.Container.IsValid) // wsdldescription
        return;

      // Whether the operation returns a complex result decides what ResultHandling must accept.
      // Its third argument is true only when the result is stored in a variable and is complex.
      bool hasComplexResult = (OperationInfo.GetResultKind(operation) == ResultKindEnum.Complex);

      this.RequestHeaderHandling.Check(problems, operation, true);
      this.RequestBodyHandling.Check(problems, operation, false);
      this.ResultHandling.Check(problems, hasComplexResult, this.ResultHandling.StoreInVariable && hasComplexResult);
    }

    public string VariableName
    {
      get { return ResultHandling.ResultVariableName; }
      // The setter keeps the current StoreInVariable choice and changes only the variable name.
      set { ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value); }
    }

    public DataType VariableDataType
    {
      get { return ResultHandling.VariableDataType; }
    }

    public override string GetHelpPageName()
    {
      return "Call+Web+Service";
    }

		/// <summary>
		/// Yields the template text of the header and then the body, only for parts that use
		/// CustomRequestHandling, so zero to two strings come out.
		/// </summary>
		public IEnumerable<string> Texts
		{
			get
			{
				CustomRequestHandling customHeader = RequestHeaderHandling as CustomRequestHandling;
				if (customHeader != null)
					yield return customHeader.Template.Text;
				CustomRequestHandling customBody = RequestBodyHandling as CustomRequestHandling;
				if (customBody != null)
					yield return customBody.Template.Text;
			}
		}

	  /// <summary>
	  /// Builds an XML skeleton from the parameters' element paths and gives each parameter's node
	  /// a numbered placeholder in order: the first gets {1}, the second {2}.
	  /// </summary>
	  public string ExtractCustomRequestPart(IEnumerable<ParameterInfo> parameters)
	  {
		  MxXmlNode root = new MxXmlNode();
		  var i = 1;
		  foreach (ParameterInfo p in parameters)
		  {
			  MxXmlNode parentNode = root;

			  // Each step goes one level down from the shared root through GetChild, by qualified
			  // name and namespace.
			  foreach (IElementPathStep step in p.Path.Steps)
			  {
				  parentNode = parentNode.GetChild(new XmlQualifiedName(step.QualifiedElementName.Name, step.QualifiedElementName.Namespace));
			  }
			  // Doubled braces are literal in string.Format, so i = 1 yields the text "{1}"; i
			  // goes up after each use.
			  parentNode.Text = string.Format("{{{0}}}", i++);
		  }
		  var s = new StringBuilder();
		  // Only the root's children are rendered, so the root itself adds no element to the
		  // output.
		  foreach (MxXmlNode node in root.Children)
		  {
			  node.Render(s);
		  }
		  return s.ToString();

	  }
  }
}
