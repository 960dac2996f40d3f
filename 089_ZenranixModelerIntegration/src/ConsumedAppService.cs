/*
 * Represents a consumed app service document: it holds an Msd, the actions built from it, App
 * Store details, and undo-aware location and timeout settings. It also keeps a generated connector
 * module, found by sharing the service's name. The Set* methods record an undo step and then
 * delete that module. SetMsd goes further: it swaps the Msd, deletes the module, rebuilds the
 * actions and calls SetImplementationModule. That method reuses a module already bearing the name,
 * or else brings the location parameter in line with AppServiceLocation and has
 * ConnectorModuleBuilder create a new module. The builder makes one microflow per Msd microflow
 * whose operation the web service description contains.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("AppServices", "ConsumedAppService", SdkName = "AppServices$ConsumedAppService")]
    public sealed class ConsumedAppService : NamedDocument, IConsumedAppService, IHasUsages, IFromAppStore
    {
        #region Properties

        public const bool DEFAULT_FROM_APP_STORE = false;
        public const string DEFAULT_APP_STORE_GUID = "";
        public const string DEFAULT_APP_STORE_VERSION_GUID = "";
        public const string DEFAULT_APP_STORE_VERSION = "";
        public const AppServiceLocationEnum DEFAULT_APP_SERVICE_LOCATION = AppServiceLocationEnum.Default;
        public const bool DEFAULT_USE_TIME_OUT = false;
        /// <summary>
        /// Used only when UseTimeOut is true, where the builder writes it as the call's timeout
        /// expression text.
        /// </summary>
        public const int DEFAULT_TIME_OUT = 30;
        /// <summary>
        /// Name of the string parameter that is added to every action, every Msd microflow and
        /// every call mapping when the location is Parameter, and removed from them otherwise.
        /// </summary>
        public const string LOCATION_PARAMETER_NAME = "AppServiceLocation";

        /// <summary>
        /// Owned list that BuildActions clears and refills from the Msd; outside code reads it
        /// through the read-only Actions view.
        /// </summary>
        private readonly IList<IAppServiceAction> actions;
        private Msd msd;
        private bool fromAppStore;
        private string appStoreGuid;
        private string appStoreVersionGuid;
        private string appStoreVersion;
        /// <summary>
        /// These settings are wrapped in UndoAware, unlike the App Store fields above, so that the
        /// Set* methods can change them inside an UndoManager step.
        /// </summary>
        private readonly UndoAware<AppServiceLocationEnum> _appServiceLocation;
        private readonly UndoAware<ConstantIdentifier> _locationConstantId;
        private readonly UndoAware<bool> _useTimeOut;
        private readonly UndoAware<int> _timeOut;

        /// <summary>
        /// Managed actions, use Actions
        /// </summary>
        [ModelProperty("Actions", RetentionType.Container, SdkName = "actions", IsPublic = true)]
        public IList<IAppServiceAction> StorageActions {
            get { return actions; }
        }

        /// <summary>
        /// Managed Msd, use Msd
        /// </summary>
        [ModelProperty("Msd", RetentionType.Containment, SdkName = "msd")]
        public Msd Msd
        {
            get { return msd; }
            set
            {
                // Null is rejected here, so SetMsd passes an empty Msd instead. Setting Container
                // ties the Msd to this document.
                if (value == null)
                    throw new ArgumentNullException("value");
                msd = value;
                value.Container = this;
            }
        }

        [ModelProperty("FromAppStore", RetentionType.Containment, SdkName = "fromAppStore")]
        public bool FromAppStore
        {
            get { return fromAppStore; }
            set { fromAppStore = value; }
        } 
        
        [ModelProperty("AppStoreGuid", RetentionType.Containment, SdkName = "appStoreGuid")]
        public string AppStoreGuid
        {
            get { return appStoreGuid; }
            set { appStoreGuid = value; }
        }

        [ModelProperty("AppStoreVersionGuid", RetentionType.Containment, SdkName = "appStoreVersionGuid")]
        public string AppStoreVersionGuid
        {
            get { return appStoreVersionGuid; }
            set { appStoreVersionGuid = value; }
        }

        [ModelProperty("AppStoreVersion", RetentionType.Containment, SdkName = "appStoreVersion")]
        public string AppStoreVersion
        {
            get { return appStoreVersion; }
            set { appStoreVersion = value; }
        }

        [ModelProperty("AppServiceLocation", RetentionType.Containment, SdkName = "appServiceLocation")]
        public AppServiceLocationEnum AppServiceLocation
        {
            get { return _appServiceLocation.Value; }
            set { _appServiceLocation.Value = value; }
        }

        [ModelProperty("LocationConstant", RetentionType.Containment, SdkName = "locationConstant", Optional = true)]
        public ConstantIdentifier LocationConstantId
        {
            get { return _locationConstantId.Value; }
            set { _locationConstantId.Value = value; }
        }

        [ModelProperty("UseTimeOut", RetentionType.Containment, SdkName = "useTimeOut")]
        public bool UseTimeOut
        {
            get { return _useTimeOut.Value; }
            set { _useTimeOut.Value = value; }
        }

        [ModelProperty("TimeOut", RetentionType.Containment, SdkName = "timeOut")]
        public int TimeOut
        {
            get { return _timeOut.Value; }
            set { _timeOut.Value = value; }
        }
        #endregion

        /// <summary>
        /// A new service gets an empty Msd, no actions, default App Store values, no location
        /// constant and the timeout turned off with a value of 30.
        /// </summary>
        public ConsumedAppService(IFolder container, string name)
            : base(container, name)
        {
            actions = new List<IAppServiceAction>();
            msd = new Msd(this);
            fromAppStore = DEFAULT_FROM_APP_STORE;
            appStoreGuid = DEFAULT_APP_STORE_GUID;
            appStoreVersionGuid = DEFAULT_APP_STORE_VERSION_GUID;
            appStoreVersion = DEFAULT_APP_STORE_VERSION;
            _appServiceLocation = new UndoAware<AppServiceLocationEnum>(this, DEFAULT_APP_SERVICE_LOCATION, false);
            _locationConstantId = new UndoAware<ConstantIdentifier>(this, null, false);
            _useTimeOut = new UndoAware<bool>(this, DEFAULT_USE_TIME_OUT, false);
            _timeOut = new UndoAware<int>(this, DEFAULT_TIME_OUT, false);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        private ConsumedAppService(IFolder container)
            : this(container, "")
        {
        }

        /// <summary>
        /// Reports the location constant every time, even when it is null or the location is not
        /// Constant. The explicit IHasUsages implementation below reports it only in Constant mode,
        /// so which one runs depends on whether the call goes through the interface.
        /// </summary>
        public void CollectUsages(AddUsageCallback usages)
        {
            usages(this, LocationConstantId, "Location constant");
        }

        public override string GetHelpPageName()
        {
            return "consumed-app-services";
        }

        #region Undo-aware methods

        /// <summary>
        /// Each Set* method follows the same order: change the value inside an undo step, then
        /// delete the connector module. The module is not rebuilt here.
        /// </summary>
        public void SetAppServiceLocation(AppServiceLocationEnum appServiceLocation)
        {
            UndoManager.Do(this, "Changed app service location", () => {
                AppServiceLocation = appServiceLocation;
            });
            RemoveImplementationModule();
        }

        public void SetLocationConstantId(ConstantIdentifier locationConstantId)
        {
            UndoManager.Do(this, "Changed app service location constant", () => {
                LocationConstantId = locationConstantId;
            });
            RemoveImplementationModule();
        }

        public void SetUseTimeOut(bool useTimeOut)
        {
            UndoManager.Do(this, "Changed app service use timeout", () => {
                UseTimeOut = useTimeOut;
            });
            RemoveImplementationModule();
        }

        public void SetTimeOut(int timeOut)
        {
            UndoManager.Do(this, "Changed app service timeout", () => {
                TimeOut = timeOut;
            });
            RemoveImplementationModule();
        }

        #endregion
        /// <summary>
        /// Read through Msd.Metadata, so each read reflects whichever Msd SetMsd installed last.
        /// </summary>
        public int Version
        {
            get { return Msd.Metadata.Version; }
        }

        public string MsdDocumentation
        {
            get { return Msd.Metadata.Documentation; }
        }

        /// <summary>
        /// A read-only view; changes go through AddAction or BuildActions on StorageActions.
        /// </summary>
        public IList<IAppServiceAction> Actions
        {
            get { return StorageActions.ReadOnly(); }
        }

        /// <summary>
        /// Unlike the App Store fields above, these two carry no ModelProperty attribute.
        /// </summary>
        public string AppStorePackageId { get; set; }

        public int OldAppStorePackageId { get; set; }

        public void AddAction(AppServiceAction appServiceAction)
        {
            StorageActions.Add(appServiceAction);
        }

        /// <summary>
        /// The old module is removed before the actions are rebuilt. Otherwise
        /// SetImplementationModule would find the old module by name and reuse it instead of
        /// building one from the new Msd.
        /// </summary>
        public void SetMsd(Msd newMsd)
        {
            Msd = newMsd ?? new Msd();

            RemoveImplementationModule();
            BuildActions();
            SetImplementationModule(GetProject());
        }

        /// <summary>
        /// Replaces every action; nothing from the previous Msd is kept.
        /// </summary>
        private void BuildActions()
        {
            StorageActions.Clear();
            StorageActions.AddRange(Msd.GetAppServiceActions());
        }

        #region IMsd Members

        /// <summary>
        /// These properties pass straight through to the current Msd.
        /// </summary>
        public string Location
        {
            get { return Msd.Location; }
        }

        public string Caption
        {
            get { return Msd.Caption; }
        }

        public System.Drawing.Image Image
        {
            get { return Msd.Image; }
        }

        public Eto.Drawing.Image EtoImage
        {
            get { return Msd.EtoImage; }
        }

        public string Description
        {
            get { return Msd.Description; }
        }

        public HeaderAuthentication HeaderAuthentication
        {
            get { return Msd.HeaderAuthentication; }
        }
        
        #endregion

        /// <summary>
        /// Built fresh on each read from the containing module's identifier and the current name,
        /// so it follows renames.
        /// </summary>
        public override Identifier Identifier
        {
            get { return new ConsumedAppServiceIdentifier(GetModule().Identifier, Name); }
        }

        /// <summary>
        /// The connector module is renamed first, and a failure there stops the rename. If the base
        /// rename then fails, the module is renamed back to Name, which is still the old name. A
        /// successful rename deletes the module, except during undo.
        /// </summary>
        public override bool Rename(ActionMode mode, string newName, bool confirm = true)
        {
            if (ImplementationModule != null
                && !ImplementationModule.Rename(mode, newName))
            {
                return false;
            }

            var result = base.Rename(mode, newName, confirm);
            if (result) {
                if (mode != ActionMode.Undo) {
                    RemoveImplementationModule();
                }
            }
            else ImplementationModule?.Rename(ActionMode.Redo, Name);
            return result;
        }

        /// <summary>
        /// Looks the module up by the current Name and does nothing if none exists. Otherwise it
        /// deletes the module and raises a structure change so views refresh.
        /// </summary>
        public void RemoveImplementationModule()
        {
            var project = GetProject();
            var connectorModule = GetImplementationModule(project, Name);
            if (connectorModule == null)
                return;
            project.UnsafeDeleteModule(connectorModule);
            project.RaiseStructureChanged();
        }

        internal IModule GetImplementationModule(IProject project, string name)
        {
            // The project keeps no separate list of connector modules; a consumed app service's
            // name may not clash with any module's (see ConsumedAppServiceType), so the module of
            // that name is its connector module.
            var appServiceConnectorModules = project.GetModules();
            // Returns the first module with exactly that name, or null.
            return (from module in appServiceConnectorModules where module.Name == name select module).FirstOrDefault();
        }

        /// <summary>
        /// Assigned only by SetImplementationModule.
        /// </summary>
        public IModule ImplementationModule { get; private set; }

        /// <summary>
        /// When a module already has the service's name it is reused as it is, without touching
        /// location parameters. Only when none exists are the parameters updated and a new module
        /// built.
        /// </summary>
        public void SetImplementationModule(IProject project)
        {
            var existingImplementationModule = GetImplementationModule(project, Name);
            if (existingImplementationModule != null)
            {
                ImplementationModule = existingImplementationModule;
                return;
            }
            // Runs before the builder so that the Msd microflows it reads already have, or already
            // lack, the location parameter.
            UpdateAppServiceLocationParameters();
            var builder = new ConnectorModuleBuilder(this);
            ImplementationModule = builder.ConnectorModule;
        }

        private void UpdateAppServiceLocationParameters()
        {
            // Example: an Msd microflow with parameters a and b ends up with a, b and a String
            // AppServiceLocation. Removing any existing one first keeps repeated runs from adding
            // a duplicate.
            if (AppServiceLocation == AppServiceLocationEnum.Parameter)
            {
                UpdateConsumedAppServiceActionsAddLocation();
                foreach (var microflow in Msd.Metadata.Microflows)
                {
                    microflow.Parameters.RemoveAll(p => p.Name == LOCATION_PARAMETER_NAME);
                    microflow.Parameters.Add(new MsdMicroflowParameter(microflow)
                    {
                        Type = DataTypeKind.String.ToString(),
                        Name = LOCATION_PARAMETER_NAME
                    });
                }
            }
            else//The default is Constant or App service
            {
                UpdateConsumedAppServiceActionsRemoveLocation();
                foreach (var microflow in Msd.Metadata.Microflows)
                {
                    microflow.Parameters.RemoveAll(p => p.Name == LOCATION_PARAMETER_NAME);
                }
            }
        }

        /// <summary>
        /// For each action that has a location parameter, its mapping is dropped from every call
        /// action that targets it, and then the parameter itself is removed. All changes go through
        /// UndoManager.JustDo.
        /// </summary>
        private void UpdateConsumedAppServiceActionsRemoveLocation()
        {
            // Activities in every module are scanned for calls to these actions.
            var modules = GetProject().GetModules();
            // Activities in every module of the project are collected once and then scanned for
            // each action.
            var allAppServiceCalls = modules
                .SelectMany(m => m.GetAllStorageObjects<IActionActivity>())
                .ToList();

            foreach (var action in Actions)
            {
                var locationParameter = action.Parameters.FirstOrDefault(p => p.Name == LOCATION_PARAMETER_NAME);
                if (locationParameter != null)
                {
                    foreach (var activity in allAppServiceCalls)
                    {
                        var appServiceCallAction = activity.Action as IAppServiceCallAction;
                        if (appServiceCallAction != null && appServiceCallAction.AppServiceActionId == action.Identifier)
                        {
                            var locationParameterMapping = appServiceCallAction.DbParameterMappings.FirstOrDefault(pm => pm.Parameter.Name == LOCATION_PARAMETER_NAME);
                            UndoManager.JustDo(appServiceCallAction, () => appServiceCallAction.DbParameterMappings.Remove(locationParameterMapping));
                        }
                    }

                    UndoManager.JustDo(action, () => action.RemoveParameter(locationParameter));
                }
            }
        }

        /// <summary>
        /// Skips actions that already have the parameter. Otherwise it adds a non-empty String
        /// location parameter and a mapping to it in every call action that targets the action.
        /// </summary>
        private void UpdateConsumedAppServiceActionsAddLocation()
        {
            var modules = GetProject().GetModules();
            var allAppServiceCalls = modules
                .SelectMany(m => m.GetAllStorageObjects<IActionActivity>())
                .ToList();

            foreach (var action in Actions)
            {
                if (action.Parameters.Any(p => p.Name == LOCATION_PARAMETER_NAME))
                {
                    continue;
                }
                
                var locationParameter = new AppServiceActionParameter(action) { Name = LOCATION_PARAMETER_NAME, Type = DataType.String, CanBeEmpty = false };
                UndoManager.JustDo(action, () => action.AddParameter(locationParameter));

                foreach (var appServiceCallAction in allAppServiceCalls.Select(a => a.Action).OfType<IAppServiceCallAction>())
                {
                    if (appServiceCallAction.AppServiceActionId == action.Identifier)
                    {
                        var parameterMapping = new AppServiceActionParameterMapping(appServiceCallAction);
                        parameterMapping.ParameterId = locationParameter.Identifier;
                        UndoManager.JustDo(appServiceCallAction, () => appServiceCallAction.DbParameterMappings.Add(parameterMapping));
                    }
                }
            }
        }

        /// <summary>
        /// The deprecation notice is reported on every check. After that come the base checks, an
        /// error for Custom header authentication, and a type check on the location constant.
        /// </summary>
        public override void Check(IProblems problems)
        {
            problems.LegacyAddDeprecation("App services are deprecated. Please use a web service instead.").At(this);
            base.Check(problems);
            if (HeaderAuthentication == HeaderAuthentication.Custom)
            {
                problems.AddError(ProblemDescriptions.CE0179__CUSTOM_AUTHENTICATION_NO_LONGER_SUPPORTED_FOR_APP_SERVICES).At(this);
            }

            // A null result, whether the constant is unset or cannot be resolved, skips the type
            // check.
            var locationConstant = LocationConstantId.Resolve(this);

            if (locationConstant == null)
                return;

            // The error is attached both to the constant and to this service.
            if (locationConstant.DataType.Kind != DataTypeKind.String)
                problems.AddError(ProblemDescriptions.CE0180__WHICH_USED_FOR_LOCATION_OF_NOT_OF_TYPE_STRING(Utility.Description.TypeAndName(locationConstant, false, true), Utility.Description.TypeAndName(this, true, true))).At(locationConstant).At(this);
        }

        #region ICustomPropertiesProvider Members

        /// <summary>
        /// The property grid descriptor is a view built with this service as its ConsumedAppService
        /// parameter.
        /// </summary>
        public ICustomTypeDescriptor GetCustomProperties()
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ConsumedAppService", this);
            return (ICustomTypeDescriptor)ViewFactory.CreateView(ViewType.ConsumedAppServiceProperties, viewParameters);
        }
        #endregion

        /// <summary>
        /// Only Constant mode reports the constant as a usage, with an empty label.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback usages)
        {
            if (AppServiceLocation == AppServiceLocationEnum.Constant)
                usages(this, LocationConstantId, "");
        }
    }

    /// <summary>
    /// Builds the connector module of a consumed app service from its Msd: a module of the
    /// service's name with the Msd's domain model and enumerations (and their conversion
    /// microflows), a module role, the web service import, and for each Msd microflow a microflow
    /// that calls its operation, whose parameters, request mappings and return value the
    /// ConnectorParameterBuilder and ConnectorReturnBuilder make.
    /// </summary>
    public class ConnectorModuleBuilder
    {
        /// <summary>
        /// Read both while the module is being built and when each call action is set up.
        /// </summary>
        private readonly ConsumedAppService consumedAppService;

        /// <summary>
        /// The whole module is built and added to the project right here in the constructor.
        /// </summary>
        public ConnectorModuleBuilder(ConsumedAppService consumedAppService)
        {
            this.consumedAppService = consumedAppService;
            ConnectorModule = CreateConnectorModule(consumedAppService.GetProject());
        }

        public Module ConnectorModule { get; }

        private Module CreateConnectorModule(IProject project)
        {
            var msd = consumedAppService.Msd;
            var connectorModule = new Module(project, consumedAppService.Name);
            // The module is added to the project before any content is created in it.
            project.AddModule(connectorModule);

            // An Msd of an older version may carry no domain model or enumerations.
            if (msd.DomainModel != null)
                connectorModule.DomainModel = DomainModelFactory.CreateDomainModel(connectorModule, msd.DomainModel, msd.GuidBase);
            if (msd.Enumerations != null)
                EnumerationFactory.CreateEnumerations(connectorModule, msd.Enumerations, msd.GuidBase);
            // Every connector module gets one role named ModuleRole.
            connectorModule.ModuleSecurity.AddModuleRole(new Zenranix.Modeler.Security.ModuleRole(connectorModule.ModuleSecurity, "ModuleRole", ""));

            var webService = new WebServices.ImportedWebService(connectorModule, "WebService");
            connectorModule.AddDocument(webService, false, false, true);
            ((IImportedWebService)webService).WsdlDescription = msd.WsdlDescription;
            // A description without a service gives a module without microflows.
            var service = msd.WsdlDescription.Services.FirstOrDefault();
            if (service == null)
                return connectorModule;
            // In Constant mode the service in the description takes the location constant. The
            // other modes leave it unchanged.
            if (consumedAppService.AppServiceLocation == AppServiceLocationEnum.Constant)
                service.LocationConstantId = consumedAppService.LocationConstantId;

            foreach (var msdMicroflow in msd.Metadata.Microflows)
            {
                // The Msd names each microflow after the operation it calls.
                var operation = service.Operations.FirstOrDefault(o => o.Name == msdMicroflow.Name);
                // Msd microflows without a matching operation produce no microflow.
                if (operation == null)
                    continue;
                var microflow = new Microflow(connectorModule, msdMicroflow.Name);
                connectorModule.AddDocument(microflow, false, false, true);
                var callAction = CreateCallWebServiceAction(microflow, webService, service.Name, operation.Name);

                var parameterBuilder = new ConnectorParameterBuilder(connectorModule, msd, msdMicroflow, callAction);
                // Header parameters are created only for username/password authentication,
                // matching the complex header handling set in CreateCallWebServiceAction.
                if (consumedAppService.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
                    parameterBuilder.CreateHeaderParameters();
                parameterBuilder.CreateParameterMappings();
                new ConnectorReturnBuilder(connectorModule, msd, msdMicroflow, callAction).CreateReturnMapping();
                // Each finished microflow is post-processed before the next one is built.
                Zenranix.Modeler.Projects.Postprocessing.Postprocessor.PostprocessElementTreeStatic(microflow);
            }
            return connectorModule;
        }

        /// <summary>
        /// Replaces the new microflow's start-to-end flow by start -&gt; web service call -&gt; end.
        /// Username/password authentication needs a complex header handling, which the header
        /// parameters are mapped into; the body is always mapped per parameter.
        /// </summary>
        private WebServiceCallAction CreateCallWebServiceAction(Microflow microflow, WebServices.ImportedWebService webService, string serviceName, string operationName)
        {
            // This relies on Init leaving a start event, an end event and one flow between them;
            // that flow is removed below.
            microflow.Init();
            var objects = microflow.ObjectCollection.Objects;
            var start = objects.OfType<StartEvent>().First();
            var end = objects.OfType<EndEvent>().First();

            var actionActivity = new ActionActivity(microflow.ObjectCollection, Location.Empty, "");
            microflow.ObjectCollection.AddMicroflowObject(actionActivity, System.Drawing.Point.Empty);
            microflow.RemoveFlow(microflow.Flows[0]);
            microflow.AddFlow(new SequenceFlow(microflow, start, actionActivity, 1, 3));
            microflow.AddFlow(new SequenceFlow(microflow, actionActivity, end, 1, 3));

            var call = new WebServiceCallAction(actionActivity);
            actionActivity.Action = call;
            call.ImportedWebServiceId = webService.Identifier;
            call.ServiceName = serviceName;
            call.OperationName = operationName;
            call.RequestHeaderHandling = consumedAppService.HeaderAuthentication == HeaderAuthentication.UsernamePassword
                ? new ComplexRequestHandling(call)
                : new CustomRequestHandling(call);
            call.RequestBodyHandling = new ComplexRequestHandling(call);
            // The timeout becomes an expression of its digits; for example, TimeOut 30 gives the
            // expression 30. With UseTimeOut false, the call is left without a request timeout.
            if (consumedAppService.UseTimeOut)
            {
                call.UseRequestTimeOut = true;
                call.TimeOutExpression = Zenranix.Modeler.Microflows.Expressions.MicroflowExpression.FromString(consumedAppService.TimeOut.ToString());
            }
            return call;
        }
    }
}
