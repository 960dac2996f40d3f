/*
 * Models a microflow step that calls one operation of an imported web service and keeps every
 * setting in undo-aware fields owned by the action. FindOperation resolves the operation from the
 * imported service plus the service and operation names. That result drives the allowed request
 * handling types, the caption, the return type and the checks in Check. Assigning a header, body,
 * result, HTTP or proxy sub-configuration repoints its Container at this action. Variable renames
 * and usage collection are forwarded to each sub-configuration in turn.
 * WebServiceCallActionCreator builds an action for a given imported service, and
 * WebServiceCallActionProvider registers the action type with a factory that uses only the
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.Integration.WebServices;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// A step that calls a webservice.
/// </summary>
[UIName("Call web service")]
[AllowedFlows(AllowedIn.Microflows)]
[ModelClass("Microflows", "CallWebServiceAction", SdkName = "Microflows$WebServiceCallAction")]
public sealed class WebServiceCallAction : MicroflowAction, IUseVariable, IHandlesMicroflowResult, IHasTimeOut
{
    /// <summary>
    /// Localized type description; the provider casts it to string to label the registered action
    /// type.
    /// </summary>
    internal static readonly LocalizableString CAPTION = LocalizableDescription.Type(typeof(WebServiceCallAction));

    public const string DEFAULT_SERVICE_NAME = "";
    /// <summary>
    /// With an empty operation name, GetCaption falls back to the base caption.
    /// </summary>
    public const string DEFAULT_OPERATION_NAME = "";
    /// <summary>
    /// True by default, so a new action takes its effective timeout from the "300" expression set
    /// in the constructor rather than from the literal "0".
    /// </summary>
    public const bool DEFAULT_USE_REQUEST_TIME_OUT = true;
    public const bool DEFAULT_IS_VALIDATION_REQUIRED = false;
    public const RequestProxyType DEFAULT_REQUEST_PROXY_TYPE = RequestProxyType.DefaultProxy;

    /// <summary>
    /// Each persisted setting sits in an UndoAware wrapper created with this action as owner; the
    /// public properties only read and write its Value.
    /// </summary>
    private readonly UndoAware<ImportedWebServiceIdentifier> _importedWebServiceId;
    private readonly UndoAware<string> _serviceName;
    private readonly UndoAware<string> _operationName;
    private readonly UndoAware<bool> _useRequestTimeOut;
    private readonly UndoAware<MicroflowExpression> _timeOutExpression;
    private readonly UndoAware<RequestHandling> _requestHeaderHandling;
    private readonly UndoAware<RequestHandling> _requestBodyHandling;
    private readonly UndoAware<ResultHandling> _resultHandling;
    private readonly UndoAware<HttpConfiguration> _httpConfiguration;
    private readonly UndoAware<bool> _isValidationRequired;
    private readonly UndoAware<RequestProxyType> _requestProxyType;
    /// <summary>
    /// Nullable with a null default; every use below guards it with ?. so an action without a
    /// custom proxy skips it.
    /// </summary>
    private readonly UndoAware<ProxyConfiguration?> _proxyConfiguration;

    /// <summary>
    /// Creates a new <see cref="WebServiceCallAction"/>.
    /// </summary>
    public WebServiceCallAction(ActionActivity container)
        : base(container)
    {
        _importedWebServiceId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
        _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
        _operationName = new UndoAware<string>(this, DEFAULT_OPERATION_NAME);
        _useRequestTimeOut = new UndoAware<bool>(this, DEFAULT_USE_REQUEST_TIME_OUT);
        // Starting expression "300"; GetRequestTimeOutExpression returns it while
        // UseRequestTimeOut stays true.
        _timeOutExpression = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("300"));
        // Header and body each get their own SimpleRequestHandling instance, so changing one never
        // affects the other.
        _requestHeaderHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
        _requestBodyHandling = new UndoAware<RequestHandling>(this, new SimpleRequestHandling(this));
        _resultHandling = new UndoAware<ResultHandling>(this, new ResultHandling(this));
        _httpConfiguration = new UndoAware<HttpConfiguration>(this, new HttpConfiguration(this));
        _isValidationRequired = new UndoAware<bool>(this, DEFAULT_IS_VALIDATION_REQUIRED);
        _requestProxyType = new UndoAware<RequestProxyType>(this, DEFAULT_REQUEST_PROXY_TYPE);
        _proxyConfiguration = new UndoAware<ProxyConfiguration?>(this, null);
    }

    /// <summary>
    /// Imported web service that is called.
    /// Provides web service structure for all calls.
    /// </summary>
    [ModelProperty("ImportedService", RetentionType.Model, SdkName = "importedWebService", Optional = true)]
    public ImportedWebServiceIdentifier ImportedWebServiceId
    {
        get { return _importedWebServiceId.Value; }
        set { _importedWebServiceId.Value = value; }
    }

    /// <summary>
    /// Resolved from the identifier on every access and not cached; Check reports CE0385 when this
    /// yields null.
    /// </summary>
    public IImportedWebService ImportedWebService =>
        ImportedWebServiceId.Resolve<IImportedWebService>(this);

    /// <summary>
    /// Name of the service that should be called.
    /// </summary>
    [ModelProperty("ServiceName", RetentionType.Model, SdkName = "serviceName")]
    public string ServiceName
    {
        get { return _serviceName.Value; }
        set { _serviceName.Value = value; }
    }

    /// <summary>
    /// Name of the operation to call.
    /// </summary>
    [ModelProperty("OperationName", RetentionType.Model, SdkName = "operationName")]
    public string OperationName
    {
        get { return _operationName.Value; }
        set { _operationName.Value = value; }
    }

    /// <summary>
    /// Use default time out values configured in the runtime.
    /// </summary>
    [ModelProperty("UseRequestTimeOut", RetentionType.ModelDifference, SdkName = "useRequestTimeOut")]
    public bool UseRequestTimeOut
    {
        get { return _useRequestTimeOut.Value; }
        set { _useRequestTimeOut.Value = value; }
    }

    /// <summary>
    /// Expression that calculates time out for calling a web service.
    /// Default value is a timeout defined in app settings in Zenranix Runtime.
    /// </summary>
    [ModelProperty("TimeOutExpression", RetentionType.ModelDifference, SdkName = "timeOutExpression", Optional = true)]
    public MicroflowExpression? TimeOutExpression
    {
        get { return _timeOutExpression.Value; }
        set { _timeOutExpression.Value = value; }
    }

    /// <summary>
    /// Read-only model property computed on demand, so the effective timeout is exposed without
    /// being stored separately.
    /// </summary>
    [ModelProperty("RequestTimeOutExpression", RetentionType.ReadOnly, SdkName = "requestTimeOutExpression")]
    private MicroflowExpression RequestTimeOutExpression => GetRequestTimeOutExpression();

    /// <summary>
    /// Returns TimeOutExpression only when UseRequestTimeOut is true and an expression is set,
    /// otherwise the literal "0". For example, UseRequestTimeOut false with "300" stored gives "0",
    /// and GetUsedVariables then ignores variables in the disabled expression.
    /// </summary>
    private MicroflowExpression GetRequestTimeOutExpression() =>
        UseRequestTimeOut && TimeOutExpression != null
            ? TimeOutExpression
            : MicroflowExpression.FromString("0");

    /// <summary>
    /// Configures how SOAP headers of a web service will be set.
    /// </summary>
    [ModelProperty("RequestHeaderHandling", RetentionType.Model, SdkName = "requestHeaderHandling")]
    public RequestHandling RequestHeaderHandling
    {
        get { return _requestHeaderHandling.Value; }
        set
        {
            // Null is rejected because RenameVariable, GetUsedVariables, Postprocess and Check
            // call into this handling without a null guard; the new value's Container is then
            // pointed at this action.
            if (value == null) throw new ArgumentNullException(nameof(value));
            _requestHeaderHandling.Value = value;
            value.Container = this;
        }
    }

    /// <summary>
    /// Passes true to the operation queries to pick the header part, while
    /// AllowedRequestHandlingTypes passes false for the body. Yields nothing if the operation
    /// cannot be resolved, otherwise candidates in the order Simple, Advanced, Mapping and then
    /// always Custom. An operation that has a request element but supports neither simple nor
    /// complex mapping gives Mapping, Custom.
    /// </summary>
    public IEnumerable<RequestHandlingType> AllowedRequestHandlingTypesForHeader
    {
        get
        {
            var operation = FindOperation();
            if (operation == null)
                yield break;

            if (operation.CanUseSimpleRequestMapping(true))
                yield return RequestHandlingType.Simple;
            if (operation.CanUseComplexRequestMapping(true))
                yield return RequestHandlingType.Advanced;
            if (operation.GetRequestElement(true) != null)
                yield return RequestHandlingType.Mapping;
            yield return RequestHandlingType.Custom;
        }
    }

    /// <summary>
    /// Configures how the body of the request of a web service is created.
    /// </summary>
    [ModelProperty("RequestBodyHandling", RetentionType.Model, SdkName = "requestBodyHandling")]
    public RequestHandling RequestBodyHandling
    {
        get { return _requestBodyHandling.Value; }
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            _requestBodyHandling.Value = value;
            value.Container = this;
        }
    }

    /// <summary>
    /// Same order and rules as the header variant, but queries the body part by passing false.
    /// </summary>
    public IEnumerable<RequestHandlingType> AllowedRequestHandlingTypes
    {
        get
        {
            var operation = FindOperation();
            if (operation == null)
                yield break;

            if (operation.CanUseSimpleRequestMapping(false))
                yield return RequestHandlingType.Simple;
            if (operation.CanUseComplexRequestMapping(false))
                yield return RequestHandlingType.Advanced;
            if (operation.GetRequestElement(false) != null)
                yield return RequestHandlingType.Mapping;
            yield return RequestHandlingType.Custom;
        }
    }

    /// <summary>
    /// The name of the variable used for output.
    /// </summary>
    public string VariableName
    {
        // Name and type both come from ResultHandling; the setter keeps the current
        // StoreInVariable flag and changes only the name.
        get { return ResultHandling.ResultVariableName; }

        set
        {
            ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value);
        }
    }

    private string GetLocation()
    {
        // A null location expression becomes an empty string, so the read-only Location property
        // is never null.
        return GetLocation(FindOperation()).ToStringOrEmpty();
    }

    private MicroflowExpression? GetLocation(IOperationInfo? operation)
    {
        return HttpConfiguration.GetLocation(operation);
    }

    private bool GetOneWay()
    {
        var operation = FindOperation();
        // False when no operation resolves, so an unresolved action reports as two-way.
        return operation != null && operation.IsOneWay;
    }

    /// <summary>
    /// Changes configuration according to the changed name of a variable
    /// </summary>
    public void RenameVariable(string? oldName, string? newName)
    {
        // Forwards the rename to every sub-configuration. The timeout expression's RenameVariable
        // returns a value, so the result is assigned back to the property.
        HttpConfiguration.RenameVariable(oldName, newName);
        RequestHeaderHandling.RenameVariable(oldName, newName);
        RequestBodyHandling.RenameVariable(oldName, newName);
        ResultHandling.RenameVariable(oldName, newName);
        ProxyConfiguration?.RenameVariable(oldName, newName);
        TimeOutExpression = TimeOutExpression?.RenameVariable(oldName, newName);
    }

    /// <summary>
    /// The complete list of variables used by expressions in this action.
    /// </summary>
    public IList<string> GetUsedVariables()
    {
        // Each part appends its own names, so the list may hold duplicates; the timeout part uses
        // the effective expression rather than TimeOutExpression directly.
        var variables = new List<string>();

        HttpConfiguration.CollectVariableUsages(variables);
        RequestHeaderHandling.CollectVariableUsages(variables);
        RequestBodyHandling.CollectVariableUsages(variables);
        ResultHandling.CollectVariableUsages(variables);
        ProxyConfiguration?.CollectVariableUsages(variables);
        variables.AddRange(GetRequestTimeOutExpression().GetReferredVariables());

        return variables;
    }

    [CanBeNull]
    public IOperationInfo? FindOperation()
    {
        // Null when the web service does not resolve or it has no operation matching both
        // ServiceName and OperationName.
        return ImportedWebService?.FindOperation(ServiceName, OperationName);
    }

    public override string GetCaption()
    {
        // Null or empty names use the base caption; otherwise, e.g. OperationName "GetOrder" gives
        // the localized "Call web service 'GetOrder'".
        if (string.IsNullOrEmpty(OperationName))
        {
            return base.GetCaption();
        }

        return Localizations.I18nWithContext("Call web service '{0}'", "Microflow activity", OperationName);
    }

    #region OutputMapping

    public DataType VariableDataType => ResultHandling.VariableDataType;

    public override void Postprocess()
    {
        base.Postprocess();
        // The timeout is post-processed in an expression context expecting an Integer; result
        // handling and HTTP configuration are not post-processed here.
        TimeOutExpression?.PostProcess(CreateExpressionContext(DataType.Integer));
        RequestHeaderHandling.PostProcess();
        RequestBodyHandling.PostProcess();
        ProxyConfiguration?.PostProcess();
    }

    #region Problems

    public override void Check(IProblems problems)
    {
        // The first three checks stop at the first failure in this order: web service missing,
        // operation not found, then encoded request body combined with validation. HTTP and proxy
        // settings are checked next, and the remaining checks run only if the operation's
        // container's container reports IsValid.
        base.Check(problems);
        var importedWebService = ImportedWebService;

        if (importedWebService == null)
        {
            problems.AddError(ProblemDescriptions.CE0385__WEB_SERVICE_NOT_SPECIFIED).At(this);
            return;
        }

        var operationInfo = importedWebService.FindOperation(ServiceName, OperationName);
        if (operationInfo == null)
        {
            problems.AddError(ProblemDescriptions.CE0386__OPERATION_DOES_NOT_EXIST_IN(OperationName, Description.TypeAndName(importedWebService, true, true))).At(this);
            return;
        }
        if (operationInfo.RequestBodyEncoded && IsValidationRequired)
        {
            problems.AddError(ProblemDescriptions.CE0387__OPERATION_HAS_ENCODED_BODY_PART_AND_VALIDATION_NOT_SUPPORTED(OperationName)).At(this);
            return;
        }

        HttpConfiguration.Check(problems, "location");
        ProxyConfiguration?.Check(problems);

        if (!operationInfo.Container.Container.IsValid)
            return;

        RequestHeaderHandling.Check(problems);
        RequestBodyHandling.Check(problems);

        // Only a Complex result counts as having a result; hasOutput also needs the result to be
        // stored in a variable.
        var hasResult = OperationInfo.GetResultKind(operationInfo) == ResultKindEnum.Complex;
        var hasOutput = ResultHandling.StoreInVariable && hasResult;
        ResultHandling.Check(problems, hasResult, hasOutput);

        if (hasResult)
        {
            var importMapping = ResultHandling.ImportMappingCall?.Mapping;

            // The result is handled as a message if an import mapping is set or a complex result
            // is stored in a variable.
            var outputHandledAsMsg = importMapping != null || hasOutput;
            // A mapping counts as matching when it is schema based (XmlSchemaId set) or when its
            // web service identifier, service name and operation name all equal this action's. A
            // mapping for the same service but another operation raises CE0389 here; InitMapping
            // copies exactly these three values so a mapping it initializes passes.
            var outputHandledProperly =
                importMapping?.XmlSchemaId != null ||
                (ImportedWebServiceId.Equals(importMapping?.ImportedWebServiceId) &&
                 ServiceName == importMapping?.ServiceName &&
                 OperationName == importMapping?.OperationName);

            if (outputHandledAsMsg && !outputHandledProperly)
            {
                problems.AddError(ProblemDescriptions.CE0389__FOR_OUTPUT_SHOULD_MAP_RETURN_VALUE_OF_WEB_SERVICE_OPERATION(Description.TypeAndName(importMapping, false, true))).At(this).At(importMapping);
            }
        }
        else if (ResultHandling.StoreInVariable && ResultHandling.VariableDataType != operationInfo.GetPrimitiveReturnType())
        {
            // Covers non-complex results: a stored variable's type must equal the operation's
            // primitive return type. The quick fix captures operationInfo and, inside
            // UndoManager.Do, sets VariableDataType to that type.
            problems.AddError(ProblemDescriptions.CE6011__TYPE_OF_OUTPUT_VARIABLE_DOES_NOT_MATCH_RETURN_TYPE_OF_OPERATION).At(this)
                .AddTasks((registry, _) =>
                {
                    LocalizableString text = "Change the type of the output variable";
                    registry.RegisterAction(text, Success<Action>(() => UndoManager.Do(this, "Change the type of the output variable".ToLower(), () => ResultHandling.VariableDataType = operationInfo.GetPrimitiveReturnType())));
                });
        }

        // Timeout checks run only for actions that passed every earlier early return.
        this.CheckTimeOut(problems, this);

        // WSDL validation together with MTOM attachments on the resolved service is reported as an
        // error at both this action and the service.
        if (IsValidationRequired && ImportedWebService.UseMtom)
        {
            problems.AddError(ProblemDescriptions.CE0391__VALIDATE_AGAINST_WSDL_NOT_SUPPORTED_WHEN_CONSUMED_WEB_SERVICE_EXPECTS_BINARY_ELEMENTS_TO_BE_SENT_AS_MTOM_ATTACHMENTS).At(this).At(ImportedWebService);
        }
    }

    #endregion

    /// <summary>
    /// Class that handles http attributes of web service (location of message http-header declaration...).
    /// </summary>
    [ModelProperty("HttpConfiguration", RetentionType.Model, SdkName = "httpConfiguration")]
    public HttpConfiguration HttpConfiguration
    {
        get { return _httpConfiguration.Value; }
        set
        {
            // Same null rule and container reassignment as the request handling setters.
            if (value == null) throw new ArgumentNullException(nameof(value));
            _httpConfiguration.Value = value;
            value.Container = this;
        }
    }

    [ModelProperty("NewResultHandling", RetentionType.Model, SdkName = "resultHandling")]
    public ResultHandling ResultHandling
    {
        get { return _resultHandling.Value; }
        set
        {
            // Null is rejected because GetReturnType, VariableName and Check read ResultHandling
            // directly.
            if (value == null) throw new ArgumentNullException(nameof(value));
            _resultHandling.Value = value;
            value.Container = this;
        }
    }

    /// <summary>
    /// Configures if static information about the request message should be requested from the web service. If static information is not used, messages will be verified at runtime.
    /// </summary>
    [ModelProperty("IsValidationRequired", RetentionType.Model, SdkName = "isValidationRequired")]
    public bool IsValidationRequired
    {
        get { return _isValidationRequired.Value; }
        set { _isValidationRequired.Value = value; }
    }

    /// <summary>
    /// URL of the web service that is called.
    /// </summary>
    [ModelProperty("Location", RetentionType.ReadOnly, SdkName = "location")]
    private string Location => GetLocation();

    /// <summary>
    /// Configures if runtime should wait for answer from web service. When turned on execution is one-directional without any error handling in the microflow.
    /// </summary>
    [ModelProperty("OneWay", RetentionType.ReadOnly, SdkName = "oneWay")]
    private bool OneWay => GetOneWay();

    /// <summary>
    /// Configures what proxy to use to call the web service : server defaults are used, Zenranix Cloud default or a custom proxy is used.
    /// </summary>
    [ModelProperty("RequestProxyType", RetentionType.Model, SdkName = "requestProxyType")]
    public RequestProxyType RequestProxyType
    {
        get { return _requestProxyType.Value; }
        set { _requestProxyType.Value = value; }
    }

    /// <summary>
    /// The configuration of the custom used proxy if required.
    /// </summary>
    [ModelProperty("ProxyConfiguration", RetentionType.Model, SdkName = "proxyConfiguration", Optional = true)]
    public ProxyConfiguration? ProxyConfiguration
    {
        get { return _proxyConfiguration.Value; }
        set
        {
            // Null is accepted and clears the proxy; a container is set only on a non-null
            // configuration.
            _proxyConfiguration.Value = value;
            if (value != null)
                value.Container = this;
        }
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        // Reports the imported web service reference and any usages inside the stored timeout
        // expression; the other sub-configurations are not visited here.
        addUsage(this, ImportedWebServiceId, "Imported web service"); // Web service ref
        TimeOutExpression?.CollectUsages(addUsage, this, "Time out expression");
    }

    public override string? GetHelpPageName()
    {
        return "call-web-service-action";
    }

    /// <summary>
    /// Builds a request template from the element paths of the given parameters, placing parameter placeholders
    /// numbered by increasing integers at the end of each path.
    /// </summary>
    /// <param name="parameters">A list of input parameters.</param>
    /// <returns>The textual request template with parameter placeholders <code>{1}, {2},</code> etc.</returns>
    public string ExtractCustomRequestPart(IEnumerable<IParameterInfo> parameters)
    {
        // The root is only a holder; each parameter walks down from it, one child per path step,
        // keyed by the step's qualified element name and namespace.
        var root = new MxXmlNode();
        var index = 1;
        foreach (var parameter in parameters)
        {
            var node      = root;
            foreach (var step in parameter.Path.Steps)
            {
                var name = new XmlQualifiedName(step.GetElementName(), step.GetElementNamespace());
                node = node.GetChild(name);
            }

            // The tripled braces produce a literal placeholder such as "{1}"; three parameters
            // receive {1}, {2} and {3} in enumeration order.
            node.Text = $"{{{index++}}}";
        }

        var builder = new System.Text.StringBuilder();
        // Only the root's children are rendered, so the holder node itself never shows up in the
        // template.
        foreach (var childNode in root.Children)
        {
            childNode.Render(builder);
        }

        return builder.ToString();
    }

    public DataType GetReturnType()
    {
        // An action that does not store its result has a Void return type, whatever the operation
        // returns.
        if (!ResultHandling.StoreInVariable)
            return DataType.Void;

        // A non-null primitive type, including Unknown for an unresolved operation, is returned
        // directly. Only a Complex result, signalled by null, falls through to the import
        // mapping's type, or Unknown if no mapping call is set.
        var primitiveReturnType = GetPrimitiveReturnType();
        if (primitiveReturnType != null)
            return (DataType)primitiveReturnType;
        return ResultHandling.ImportMappingCall?.GetReturnType() ?? DataType.Unknown;
    }

    private DataType? GetPrimitiveReturnType()
    {
        var operation = FindOperation();
        if (operation == null)
            return DataType.Unknown;

        // Maps the operation's result kind: Primitive to its declared type, Void to Void, Complex
        // to null, Unknown to Unknown; any other enum value throws.
        switch (OperationInfo.GetResultKind(operation))
        {
            case ResultKindEnum.Primitive:
                return operation.GetPrimitiveReturnType();
            case ResultKindEnum.Void:
                return DataType.Void;
            case ResultKindEnum.Complex:
                return null;
            case ResultKindEnum.Unknown:
                return DataType.Unknown;
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Helper method to create Import Mapping and initialize configuration according to this action configuration.
    /// </summary>
    public bool InitMapping(ImportMapping importMapping)
    {
        // Copies the action's service, operation and web service identifier into the mapping so
        // Check's matching test for CE0389 succeeds.
        importMapping.ImportedWebServiceId = ImportedWebServiceId;
        importMapping.ServiceName = ServiceName;
        importMapping.OperationName = OperationName;

        IElement destinationRootElement = importMapping.GetRootElement();

        // if we create a new rule-able mapping then mark the root as selected so we can map 1 - something
        var elementGenerator = new MappingElementGenerator(importMapping);
        // Starts the mapping with only the root element selected; the method reports success
        // unconditionally.
        elementGenerator.CreateWithOnlyRootSelected(destinationRootElement);

        return true;
    }

    #endregion
}

/// <summary>
/// Creates a <see cref="WebServiceCallAction"/> action.
/// </summary>
[Service]
internal class WebServiceCallActionCreator : MicroflowActionCreator<ImportedWebService, WebServiceCallAction>
{
    public override WebServiceCallAction CreateAction(ActionActivity container, ImportedWebService importedWebService)
    {
        var action = new WebServiceCallAction(container) { ImportedWebServiceId = importedWebService.Identifier};
        // Picks the WSDL's root service and its first operation; either name is null when the
        // description, root service or operation list is missing.
        action.ServiceName = importedWebService.WsdlDescription?.RootServiceInfo?.Name;
        action.OperationName = importedWebService.WsdlDescription?.RootServiceInfo?.Operations?.FirstOrDefault()?.Name;
        return action;
    }
}

/// <summary>
/// Registers one action type labelled with CAPTION under the integration category.
/// </summary>
[Service]
internal class WebServiceCallActionProvider : IntegrationMicroflowActionProvider
{
    protected override IList<IMicroflowActionType> CreateTypes()
    {
        // The factory builds an action with only the constructor defaults and no imported web
        // service, which Check reports as CE0385 until one is chosen.
        return new List<IMicroflowActionType>
        {
            new MicroflowActionType<WebServiceCallAction>((string)WebServiceCallAction.CAPTION, CATEGORY_NAME, a => new WebServiceCallAction(a))
        };
    }
}
