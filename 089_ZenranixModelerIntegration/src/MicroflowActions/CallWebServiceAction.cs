/*
 * Models a microflow activity that calls an operation of an imported web service, together with
 * its edit dialog and the exported action type that creates it. The action keeps the chosen
 * service, operation and request handling in undo-aware fields whose setters go through the undo
 * manager, while HTTP configuration and result handling live in their own objects. Checking,
 * renaming, variable collection and task registration each fan out to those HTTP, request and
 * result parts in turn. The form resolves the operation through the action and builds its sections
 * from per-part helpers. On OK it lets each helper commit before the base form finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.Common;
using Zenranix.Modeler.Integration.Gui;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs;
using HttpConfiguration=Zenranix.Modeler.MicroFlows.HttpConfiguration;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	/// <summary>
	/// Model element stored under the Microflows category; the properties marked Obsolete keep
	/// older stored settings loadable, while current values live in HttpConfiguration, the request
	/// handlings and ResultHandling.
	/// </summary>
	[ModelClass("Microflows", "CallWebServiceAction"), UIName("Call Web Service")]
	public class CallWebServiceAction : MicroflowAction, IUseVariable, IVariableSource, IHasTasks, IResultHandlingContainer, ISearchableAction, IHasUsages
	{
		/// <summary>
		/// Wrapped in UndoAware so that changes made through the property setters become undo
		/// steps; only the getters read the wrapped values directly.
		/// </summary>
		private readonly UndoAware<ImportedWebServiceIdentifier> _importedServiceId;
		private readonly UndoAware<string> _serviceName;
        private readonly UndoAware<string> _operationName;
		private readonly UndoAware<RequestHandling> _requestHeaderHandling;
		private readonly UndoAware<RequestHandling> _requestBodyHandling;

		public CallWebServiceAction(ActionActivity container)
			: base(container)
		{
            // A new action starts with no web service, empty service and operation names, and
            // simple handling for both header and body, so FindOperation returns null until an
            // operation is chosen.
            _importedServiceId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
			_serviceName = new UndoAware<string>(this, "");
            _operationName = new UndoAware<string>(this, "");
			_requestHeaderHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
			_requestBodyHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
			ResultHandling = new ResultHandling(this);
			HttpConfiguration = new HttpConfiguration(this);
		}

        /// <summary>
        /// Builds a fresh config object around this action on every read, so it keeps no state of
        /// its own between calls.
        /// </summary>
        public ResultHandlingConfig ResultHandlingConfig
        {
            get
            {
                return new ResultHandlingConfig(this);
            }
        }

		public ImportedWebService ImportedWebService
		{
			get
			{
                // Resolved from the stored identifier on each access, so it follows later changes
                // to ImportedWebServiceId; callers here treat a null result as no service
                // selected.
                return ImportedWebServiceId.ApplyResolve(this);
			}
		}

		#region Request

		[ModelProperty("HttpConfiguration")]
		public HttpConfiguration HttpConfiguration { get; set; }

		#region RequestHeader

		[ModelProperty("ImportedService")]
        public ImportedWebServiceIdentifier ImportedWebServiceId
		{
			get { return _importedServiceId.Value; }
			// Each setter wraps the assignment in UndoManager.PropDo with a short label naming the
			// undo step.
			set { UndoManager.PropDo(this, "web service", () => _importedServiceId.Value = value); }
		}


		[ModelProperty("ServiceName")]
		public string ServiceName
		{
			get { return _serviceName.Value; }
			set { UndoManager.PropDo(this, "service name", () => _serviceName.Value = value); }
		}

        [ModelProperty("OperationName")]
        public string OperationName
        {
            get { return _operationName.Value; }
            set { UndoManager.PropDo(this, "operation name", () => _operationName.Value = value); }
        }

        /// <summary>
        /// Marked obsolete; nothing in this class reads these values.
        /// </summary>
        [ModelProperty("OverrideLocation", RetentionType.Obsolete)]
        public bool OldOverrideLocation { get; set; }

        [ModelProperty("CustomLocation", RetentionType.Obsolete)]
        public MicroFlowExpression OldCustomLocation { get; set; }

        /// <summary>
        /// Computed value written for storage: the location expression of the resolved operation,
        /// concatenated with an empty string so a null expression is stored as an empty string
        /// rather than null.
        /// </summary>
        [ModelProperty("Location", RetentionType.ComputedForDb)]
        protected string DbLocation
        {
            get { return GetLocation(FindOperation()) + ""; }
        }

        /// <summary>
        /// Passes a possibly null operation straight through, which DbLocation does when no service
        /// or operation resolves.
        /// </summary>
        private MicroFlowExpression GetLocation(OperationInfo operation)
        {
            return (HttpConfiguration.GetLocation(operation));
        }

        [ModelProperty("UseHttpAuthentication", RetentionType.Obsolete)]
        public bool OldUseHttpAuthentication { get; set; }

        [ModelProperty("HttpAuthenticationUserName", RetentionType.Obsolete)]
        public MicroFlowExpression OldHttpAuthenticationUserName { get; set; }

        [ModelProperty("HttpAuthenticationPassword", RetentionType.Obsolete)]
        public MicroFlowExpression OldHttpAuthenticationPassword { get; set; }

		#endregion

		#region RequestBody

		/// <summary>
		/// The handling can be replaced by another RequestHandling subtype; Texts looks for
		/// CustomRequestHandling among them.
		/// </summary>
		[ModelProperty("RequestHeaderHandling")]
		public RequestHandling RequestHeaderHandling
		{
			get { return _requestHeaderHandling.Value; }
			set { UndoManager.PropDo(this, "request header handling", () => _requestHeaderHandling.Value = value); }
		}

		[ModelProperty("RequestBodyHandling")]
		public RequestHandling RequestBodyHandling
		{
			get { return _requestBodyHandling.Value; }
			set { UndoManager.PropDo(this, "request body handling", () => _requestBodyHandling.Value = value); }
		}

		#endregion

		#endregion

		#region Response

		/// <summary>
		/// Current result settings are persisted under the newer model name, while the older
		/// ResultHandling name maps to the obsolete enum below.
		/// </summary>
		[ModelProperty("NewResultHandling")]
		public ResultHandling ResultHandling { get; set; }

		[ModelProperty("ResultHandling", RetentionType.Obsolete)]
		public OldResultHandlingEnum OldResultHandling { get; set; }

        [ModelProperty("ReturnValueMapping", RetentionType.Obsolete)]
        public ImportMappingIdentifier OldReturnValueMappingId { get; set; }

		[ModelProperty("ParameterVariableName", RetentionType.Obsolete)]
		public string OldParameterVariableName { get; set; }

        [ModelProperty("ResultVariableName", RetentionType.Obsolete)]
		public string OldResultVariableName { get; set; }

		#endregion

		public override void Edit()
		{
			// Opens the edit form through ShowDialogInTransaction, passing a label for the edit.
			this.ShowDialogInTransaction(new CallWebServiceActionForm(this), "edit web service action");
		}

        public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
			// Mapping shortcuts share one menu: header and body handling add their items under a
			// label each, and result handling adds its own.
			TaskRegistry registryMapping = registry.RegisterMenu(registry.RegisterCategory("Mapping", 25f), "Go to mapping");
			RequestHeaderHandling.RegisterGoToContextMenuItems(registryMapping, "header");
			RequestBodyHandling.RegisterGoToContextMenuItems(registryMapping, "body");
			ResultHandling.RegisterGotoContextMenuItems(registryMapping);

			// The web service entry is disabled with a message when no service resolves; the
			// lambda resolves ImportedWebService again when it is clicked.
			Result isEnable = Result.Conditional(ImportedWebService != null, "No web service selected");
			Image iconWebService = ImageRegistry.Get(typeof(ImportedWebService));
			registry.RegisterAction("Go to web service", () => ImportedWebService.Edit(null, false), registry.RegisterCategory("Web service", 24f), isEnable, iconWebService);
		}

        /// <summary>
        /// Adds one "For ..." item, e.g. forWhat "body" gives "For body"; the item is disabled when
        /// mapping is null, so the edit lambda is only meant to run with a mapping.
        /// </summary>
        public static void RegisterOpenMappingItem(TaskRegistry registry, IDocument mapping, string forWhat)
        {
            Result isEnable = Result.Conditional(mapping != null, "No mapping selected");
            registry.RegisterAction("For " + forWhat, () => mapping.Edit(null, false), null, isEnable);
        }

        /// <summary>
        /// Renames are forwarded to every part that holds expressions; a part left out here would
        /// keep the old variable name.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            HttpConfiguration.RenameVariable(oldName, newName);
            RequestHeaderHandling.RenameVariable(oldName, newName);
            RequestBodyHandling.RenameVariable(oldName, newName);
            ResultHandling.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Gathers names from HTTP configuration, both request parts and result handling into one
        /// list; this method removes no duplicates.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            var usedVars = new List<string>();
            usedVars.AddRange(HttpConfiguration.UsedVariables);
            RequestHeaderHandling.CollectVariableUsages(usedVars);
            RequestBodyHandling.CollectVariableUsages(usedVars);
            ResultHandling.GetUsedVariables(usedVars);
            return usedVars;
        }

        /// <summary>
        /// Returns null when no service resolves, and also when the service finds no operation with
        /// the stored service and operation names.
        /// </summary>
        [CanBeNull]
        public OperationInfo FindOperation()
		{
			// In case the operation does not (yet) exist in the web service. If we user selected another ws, we cannot ask it for the operations
			if (ImportedWebService == null)
			{
				return null;
			}

			return ImportedWebService.FindOperation(ServiceName, OperationName);
		}

        public MicroFlowExpressionContext GetMicroFlowExpressionContext()
		{
            // Expressions in this action are evaluated over the scope variables, with String
            // listed as the allowed data type.
            return new MicroFlowExpressionContext(this, true, ScopeVariables, new[] { DataType.String });
		}

        public override string GetCaption()
		{
			// For example OperationName "GetOrder" gives "Call web service 'GetOrder'"; a null or
			// empty name leaves only the base text.
			string caption = "Call web service";
			if (!string.IsNullOrEmpty(OperationName))
			{
				caption += string.Format(" '{0}'", OperationName);
			}
			return caption;
		}

		public override void Postprocess()
		{
			base.Postprocess();

            // The boolean marks the header (true) or the body (false), matching the flags passed
            // in Check and to the form's request parts.
            RequestHeaderHandling.PostProcess(true);
            RequestBodyHandling.PostProcess(false);
		}

        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            // Reports the referenced web service identifier as this action's only usage.
            usages.AddUsage(this, ImportedWebServiceId, "");
        }

        public override void Check(Problems problems)
        {
            // A missing service and a missing operation are each reported alone; only a found
            // operation leads on to the HTTP, request and result checks.
            if (ImportedWebService == null)
            {
                problems.AddError("Web service not specified.").At(this);
            }
            else
            {
                OperationInfo operation = ImportedWebService.FindOperation(ServiceName, OperationName);
                if (operation == null)
                {
                    problems.AddError("Operation '{0}' does not exist in {1}.", OperationName, Description.TypeAndName(ImportedWebService, true, true)).At(this);
                }
                else
                {
                    HttpConfiguration.Check(problems);

                    // When the operation's owner two container levels up is not valid, the request
                    // and result checks are skipped, after HTTP configuration has already been
                    // checked.
                    if (!operation.Container.Container.IsValid)
                    {
                		return;
                    }
                    RequestHeaderHandling.Check(problems, operation, true);
                    RequestBodyHandling.Check(problems, operation, false);

                    // Only a complex result counts as XML; the second flag is true only when that
                    // result is also stored in a variable.
                    var resultAsXml = OperationInfo.GetResultKind(operation) == ResultKindEnum.Complex;
                    ResultHandling.Check(problems, resultAsXml, ResultHandling.StoreInVariable && resultAsXml);
                }
            }
        }

        #region Implementation of IUseVariableBase

	    public string VariableName
	    {
	        get { return ResultHandling.ResultVariableName; }
	        // Setting the name keeps the current StoreInVariable flag and changes only the
	        // variable name.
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

        /// <summary>
        /// Yields template text only for parts using CustomRequestHandling, so the sequence holds
        /// zero, one or two entries, header first.
        /// </summary>
        public IEnumerable<string> Texts
        {
            get
            {
                var customHeader = RequestHeaderHandling as CustomRequestHandling;
                if (customHeader != null)
                {
                    yield return customHeader.Template.Text;
                }
                var customBody = RequestBodyHandling as CustomRequestHandling;
                if (customBody != null)
                {
                    yield return customBody.Template.Text;
                }
            }
        }
    }

	/// <summary>
	/// Dialog for editing a CallWebServiceAction; each section comes from a part object created in
	/// the constructor and committed in OnOKPressed.
	/// </summary>
	public class CallWebServiceActionForm : MicroflowActionForm<CallWebServiceAction>
	{
        private readonly CallWebServiceAction action;

        private readonly CallWebServiceRequestPart requestHeader;
        private readonly CallWebServiceRequestPart requestBody;
        private readonly ResultHandlingFormPart resultHandlingFormPart;
        private readonly VariableSourceFormPart variableSourceFormPart;
        private readonly HttpConfigurationFormPart httpConfigurationFormPart;

        public CallWebServiceActionForm(CallWebServiceAction action) : base(action)
		{
			this.action = action;
			// The true/false argument selects the header part and the body part, as in the
			// action's PostProcess and Check.
			requestHeader = new CallWebServiceRequestPart(this, true);
			requestBody = new CallWebServiceRequestPart(this, false);
            resultHandlingFormPart = new ResultHandlingFormPart(Element.ResultHandling);
            // The variable part reads the store flag and return type through lambdas from the
            // result handling part, so it sees edits made while the dialog is open.
            variableSourceFormPart = VariableSourceFormPart.New(Element, () => resultHandlingFormPart.StoreInVariable, () => resultHandlingFormPart.GetReturnType());
            httpConfigurationFormPart = new HttpConfigurationFormPart(action.HttpConfiguration);
        }

        public override void OnShown(IUIFrameworkForm form)
		{
			// Only the two request parts react to the form being shown.
			requestHeader.OnShown();
			requestBody.OnShown();
		}

        public override bool AlwaysShowValidationIcons
        {
            get { return true; }
        }

        internal OperationInfo FindOperation()
        {
            return Element.FindOperation();
        }

        protected override void CollectActionControls(IGroup form)
        {
			// May be null when no operation resolves; the response tab receives it along with its
			// result kind.
			var operation = FindOperation();

            var webServiceGB = form.AddGroupBox("Web service call");
			CollectOperationProperties(webServiceGB);

            // Tabs are added in order: HTTP authentication, request header, request body, then
            // response.
            var root = webServiceGB.AddTabControl();

            httpConfigurationFormPart.CollectHttpAuthenticationProperties(root);
            requestHeader.CollectControls(root);
			requestBody.CollectControls(root);

			CollectResponseControls(root, operation, OperationInfo.GetResultKind(operation));
		}

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
            variableSourceFormPart.CollectControls(outputGroup);

            base.CollectOutputControls(outputGroup);
        }

        private void CollectOperationProperties(IGroup operationGroup)
		{
            operationGroup.AddSelector<ImportedOperationInfo>("Operation", SelectOperation)
				.Get(() => new ImportedOperationInfo(Element.ImportedWebServiceId, Element.ServiceName, Element.OperationName))
                .Set(v =>
                {
                    // After the new selection is stored, both request parts reset their handling.
                    Element.ImportedWebServiceId = v.ImportedWebServiceId;
                    Element.ServiceName = v.ServiceName;
                    Element.OperationName = v.OperationName;
                    requestHeader.ResetHandling();
                    requestBody.ResetHandling();
                });
		}

		private Option<ImportedOperationInfo> SelectOperation(ImportedOperationInfo obj)
		{
			using (var form = new SelectOperationForm(action, obj.ImportedWebServiceId, obj.ServiceName, obj.OperationName))
			{
				// Cancelling returns an empty Option rather than a value.
				if (form.ShowDialog() != DialogResult.OK)
				{
                    return new Option<ImportedOperationInfo>();
				}

                var selectedOperation = form.SelectedOperation;
                if (selectedOperation == null)
                {
                    // Confirming without a selection yields a cleared value: no service identifier
                    // and empty service and operation names.
                    return new Option<ImportedOperationInfo>(new ImportedOperationInfo(null, "", ""));
                }

                // The operation's Container supplies the service name below, and the object three
                // containers up supplies the web service identifier.
                var importedWebServiceId = selectedOperation.Container.Container.Container;

                return new Option<ImportedOperationInfo>(new ImportedOperationInfo(
                    importedWebServiceId.Identifier,
                    selectedOperation.Container.Name,
                    selectedOperation.Name));
			}
		}

		private void CollectResponseControls(TabControlSpec tabControl, OperationInfo operation, ResultKindEnum resultDataType)
		{
			string resultType;

			var responseGB = tabControl.AddTabPage("Response");

			// For example a Void result shows "(None)", Primitive shows the return type's text,
			// Unknown shows an empty box, and any other kind shows as a complex XML structure.
			switch (resultDataType)
			{
				case ResultKindEnum.Unknown:
					resultType = string.Empty;
					break;
				case ResultKindEnum.Void:
					resultType = "(None)";
					break;
				case ResultKindEnum.Primitive:
					resultType = operation.PrimitiveReturnType.ToString();
					break;
				default:
					resultType = "Complex XML structure";
					break;
			}

            responseGB.AddTextBox("Result type").Get(() => resultType);
            // Mapping controls are enabled only for a Complex result, and further flagged when
            // that result is stored in a variable.
            resultHandlingFormPart.CollectMappingControls(responseGB, resultDataType == ResultKindEnum.Complex, resultDataType == ResultKindEnum.Complex && resultHandlingFormPart.StoreInVariable);
        }

		public override bool OnOKPressed()
		{
            // Every part commits its pending edits before the base form handles OK.
            httpConfigurationFormPart.BeforeCommit();
            requestHeader.BeforeCommit();
            requestBody.BeforeCommit();
            resultHandlingFormPart.BeforeCommit();
            variableSourceFormPart.BeforeCommit();

            return base.OnOKPressed();
		}
	}

    /// <summary>
    /// Exported through MEF as an IMicroflowActionType; Create wraps a new action around the given
    /// activity.
    /// </summary>
    [Export(typeof(IMicroflowActionType))]
    class CallWebServiceActionType : IMicroflowActionType
    {

        public MicroflowAction Create(MicroFlows.ActionActivity container)
        {
            return new CallWebServiceAction(container);
        }
        
        public string Name
        {
            get { return "Call web service"; }
        }

        public Image Icon
        {
            get { return callWebServiceIcon; }
        }

        public string Category
        {
            get { return "Integration activities"; }
        }

        /// <summary>
        /// This action type reports that it is not allowed in rules.
        /// </summary>
        public bool AllowedInRules { get { return false; } }

        /// <summary>
        /// Loaded once from resources and shared by every instance of this type.
        /// </summary>
        private static readonly Image callWebServiceIcon = Resources.webservice_invoke;
    
    }

}
