/*
 * Models a microflow activity that calls a REST endpoint, holding its HTTP configuration, request
 * handling, result handling, error handling, time-out and proxy settings in UndoAware fields. The
 * single-argument constructor seeds every field with a default value. The two-argument constructor
 * chains to it and then applies location override, the GET method and a fresh location template
 * through UndoManager.JustDo. Check validates how these settings fit together, and GetReturnType
 * derives the result data type from ResultHandlingType. RenameVariable, GetUsedVariables and
 * Postprocess pass their work on to each child part, with the proxy and time-out parts skipped
 * when they are null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "RestCallAction", SdkName = "Microflows$RestCallAction")]
    [AllowedFlows(AllowedIn.Microflows)]
    [UIName("Call REST service")]
    public sealed class RestCallAction : MicroflowAction, IUseVariable, IHandlesMicroflowResult, IVariableSource, IHasTimeOut, IHasUsages
    {
        /// <summary>
        /// Chains to the loader constructor first, so HttpConfiguration already holds its default
        /// object when the three settings below are applied to it.
        /// </summary>
        public RestCallAction(ActionActivity container, bool overrideLocation) : this(container)
        {
            UndoManager.JustDo(this, () => HttpConfiguration.OverrideLocation = overrideLocation);
            UndoManager.JustDo(this, () => HttpConfiguration.HttpMethod = HttpMethod.Get);
            // The new location template is created with the HttpConfiguration as its owner, not
            // with this action.
            UndoManager.JustDo(this, () => HttpConfiguration.CustomLocationTemplate = new StringTemplate(HttpConfiguration));
        }

        /// <summary>
        /// These defaults match the literal values passed to the UndoAware fields in the loader
        /// constructor, but that constructor does not read them, so editing one side leaves the
        /// other unchanged.
        /// </summary>
        public const RequestHandlingType DEFAULT_REQUEST_HANDLING_TYPE = RequestHandlingType.Custom;
        public const ResultHandlingType DEFAULT_RESULT_HANDLING_TYPE = ResultHandlingType.None;
        public const ErrorResultHandlingType DEFAULT_ERROR_RESULT_HANDLING_TYPE = ErrorResultHandlingType.HttpResponse;
        public const bool DEFAULT_USE_REQUEST_TIME_OUT = true;
        public const RequestProxyType DEFAULT_REQUEST_PROXY_TYPE = RequestProxyType.DefaultProxy;

        /// <summary>
        /// The setter rejects null and sets the value's Container to this action; RequestHandling
        /// and ResultHandling follow the same pattern.
        /// </summary>
        [ModelProperty("HttpConfiguration", RetentionType.Always, SdkName = "httpConfiguration")]
        public HttpConfiguration HttpConfiguration
        {
            get { return _httpConfiguration.Value; }
            set
            {
                if (value == null) { throw new ArgumentNullException(nameof(value)); }
                _httpConfiguration.Value = value;
                value.Container = this;
            }
        }
        private readonly UndoAware<HttpConfiguration> _httpConfiguration;


        [ModelProperty("RequestHandling", RetentionType.Always, SdkName = "requestHandling")]
        public RequestHandling RequestHandling
        {
            get { return _requestHandling.Value; }
            set
            {
                if (value == null) { throw new ArgumentNullException(nameof(value)); }
                _requestHandling.Value = value;
                value.Container = this;
            }
        }
        private readonly UndoAware<RequestHandling> _requestHandling;

        /// <summary>
        /// Stored separately from the RequestHandling object; CheckHeaders reads only this value,
        /// and nothing in this class keeps it in step with the concrete RequestHandling instance.
        /// </summary>
        [ModelProperty("RequestHandlingType", RetentionType.UI, SdkName = "requestHandlingType")]
        public RequestHandlingType RequestHandlingType
        {
            get { return _requestHandlingType.Value; }
            set { _requestHandlingType.Value = value; }
        }
        private readonly UndoAware<RequestHandlingType> _requestHandlingType;


        [ModelProperty("ResultHandling", RetentionType.Always, SdkName = "resultHandling")]
        public ResultHandling ResultHandling
        {
            get { return _resultHandling.Value; }
            set
            {
                if (value == null) { throw new ArgumentNullException(nameof(value)); }
                _resultHandling.Value = value;
                value.Container = this;
            }
        }
        private readonly UndoAware<ResultHandling> _resultHandling;

        /// <summary>
        /// Selects the branch taken in GetReturnType and turns on the FileDocument checks in Check.
        /// </summary>
        [ModelProperty("ResultHandlingType", RetentionType.UI, SdkName = "resultHandlingType")]
        public ResultHandlingType ResultHandlingType
        {
            get { return _resultHandlingType.Value; }
            set { _resultHandlingType.Value = value; }
        }
        private readonly UndoAware<ResultHandlingType> _resultHandlingType;


        [ModelProperty("ErrorResultHandlingType", RetentionType.Always, SdkName = "errorResultHandlingType")]
        public ErrorResultHandlingType ErrorResultHandlingType
        {
            get { return _errorResultHandlingType.Value; }
            set { _errorResultHandlingType.Value = value; }
        }
        private readonly UndoAware<ErrorResultHandlingType> _errorResultHandlingType;

        [ModelProperty("UseRequestTimeOut", RetentionType.UI, SdkName = "useRequestTimeOut")]
        public bool UseRequestTimeOut
        {
            get { return _useRequestTimeOut.Value; }
            set { _useRequestTimeOut.Value = value; }
        }
        private readonly UndoAware<bool> _useRequestTimeOut;

        /// <summary>
        /// May be null; it starts as the expression "300" and only takes effect when
        /// UseRequestTimeOut is true.
        /// </summary>
        [ModelProperty("TimeOutExpression", RetentionType.UI, SdkName = "timeOutExpression", Optional = true)]
        public MicroflowExpression TimeOutExpression
        {
            get { return _timeOutExpression.Value; }
            set { _timeOutExpression.Value = value; }
        }
        private readonly UndoAware<MicroflowExpression> _timeOutExpression;

        /// <summary>
        /// A read-only value derived from UseRequestTimeOut and TimeOutExpression through
        /// GetRequestTimeOutExpression; it has no backing field.
        /// </summary>
        [ModelProperty("RequestTimeOutExpression", RetentionType.DebugOnly, SdkName = "requestTimeOutExpression")]
        private MicroflowExpression RequestTimeOutExpression
        {
            get { return GetRequestTimeOutExpression(); }
        }

        [ModelProperty("RequestProxyType", RetentionType.Always, SdkName = "requestProxyType")]
        public RequestProxyType RequestProxyType
        {
            get { return _requestProxyType.Value; }
            set { _requestProxyType.Value = value; }
        }
        private readonly UndoAware<RequestProxyType> _requestProxyType;

        /// <summary>
        /// Nullable, unlike the other child parts: the setter accepts null and sets Container only
        /// on a non-null value. Check expects a value exactly when RequestProxyType is Override.
        /// </summary>
        [ModelProperty("ProxyConfiguration", RetentionType.Always, SdkName = "proxyConfiguration", Optional = true)]
        public ProxyConfiguration? ProxyConfiguration
        {
            get { return _proxyConfiguration.Value; }
            set
            {
                _proxyConfiguration.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        private readonly UndoAware<ProxyConfiguration?> _proxyConfiguration;

        /// <summary>
        /// Reads the name from ResultHandling; the setter passes the current StoreInVariable flag
        /// back in, so only the name changes.
        /// </summary>
        public string VariableName { get { return ResultHandling.ResultVariableName; } set { ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value); } }

        DataType IVariableSource.VariableDataType => ResultHandling.VariableDataType;

        /// <summary>
        /// A fixed list of four request types, returned in this order on each enumeration.
        /// </summary>
        public IEnumerable<RequestHandlingType> AllowedRequestHandlingTypes
        {
            get
            {
                yield return RequestHandlingType.Mapping;
                yield return RequestHandlingType.Binary;
                yield return RequestHandlingType.FormData;
                yield return RequestHandlingType.Custom;
            }
        }

        /// <summary>
        /// A fixed list of five result types, None among them.
        /// </summary>
        public IEnumerable<ResultHandlingType> AllowedResultHandlingTypes
        {
            get
            {
                yield return ResultHandlingType.Mapping;
                yield return ResultHandlingType.HttpResponse;
                yield return ResultHandlingType.FileDocument;
                yield return ResultHandlingType.String;
                yield return ResultHandlingType.None;
            }
        }

        public override void Check(IProblems problems)
        {
            // Rejects an import mapping built from an imported web service; the null-conditional
            // chain skips this check when there is no mapping call or no mapping.
            if (ResultHandling.ImportMappingCall?.Mapping?.ImportedWebService != null)
            {
                problems.AddError(ProblemDescriptions.CE0361__WEBSERVICE_MAPPINGS_ARE_NOT_SUPPORTED_IN_REST_CALLS).At(this);
            }

            HttpConfiguration.Check(problems, "location");
            RequestHandling.Check(problems);
            // The last argument tells ResultHandling whether mapping-based result handling is
            // currently selected.
            ResultHandling.Check(problems, true, ResultHandlingType == ResultHandlingType.Mapping);
            // May be null when the result data type does not resolve to an entity, so the checks
            // below test it before use.
            IEntity resultEntity = ResultHandling.VariableDataType.EntityId.Resolve(this);
            // A FileDocument result must not use an entity from the System module.
            if (ResultHandlingType == ResultHandlingType.FileDocument && resultEntity != null && resultEntity.GetModule().Type == ModuleType.System)
            {
                problems.AddError(ProblemDescriptions.CE0362__SYSTEM_ENTITY_NOT_ALLOWED_AS_RETURN_TYPE(ResultHandling.VariableDataType.ToString())).At(this);
            }
            // The result type must also be usable as a FileDocument object; this error is attached
            // both to the action and to the resolved entity.
            if (ResultHandlingType == ResultHandlingType.FileDocument && !ResultHandling.VariableDataType.CanBeUsedAs(this, DataType.Object(SystemModule.FileDocumentId)))
            {
                problems.AddError(ProblemDescriptions.CE0363__RETURN_TYPE_MUST_BE_SPECIALIZATION_OF_FILEDOCUMENT(ResultHandling.VariableDataType.ToString())).At(this).At(resultEntity);
            }

            this.CheckTimeOut(problems, this);

            CheckHeaders(problems);

            // Keeps the proxy settings consistent. Override with no configuration offers a task
            // that creates one, and any other proxy type with a leftover configuration offers a
            // task that clears it. Both cases report the same CE9016 error.
            if (RequestProxyType == RequestProxyType.Override)
            {
                if (ProxyConfiguration == null)
                {
                    problems.AddError(ProblemDescriptions.CE9016__PROXY_CONFIGURATION_NO_LONGER_MATCHES_PROXY_SETTINGS)
                        .At(this)
                        .AddTasks(this.UpdateAction("proxy configuration", () => ProxyConfiguration = new ProxyConfiguration(this), false));
                }
                else
                {
                    // ProxyConfiguration is known to be non-null in this branch.
                    ProxyConfiguration?.Check(problems);
                }
            }
            else if (ProxyConfiguration != null)
            {
                problems.AddError(ProblemDescriptions.CE9016__PROXY_CONFIGURATION_NO_LONGER_MATCHES_PROXY_SETTINGS)
                        .At(this)
                        .AddTasks(this.UpdateAction("proxy configuration", () => ProxyConfiguration = null, false));
            }
        }

        /// <summary>
        /// Reports one error per matching header. The match ignores case, so entries named
        /// "content-type" and "Content-Type" are each flagged.
        /// </summary>
        private void CheckHeaders(IProblems problems)
        {
            // It is not allowed to set Content-Type header for REST calls with FormData request sending type
            if (RequestHandlingType == RequestHandlingType.FormData)
            {
                foreach (var header in HttpConfiguration.HeaderEntries.Where(header => string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)))
                {
                    problems.AddError(ProblemDescriptions.CE6009__SETTING_CONTENTTYPE_FOR_FORMDATA_REQUEST_NOT_SUPPORTED)
                        .At(header);
                }
            }
        }

        /// <summary>
        /// Maps a disabled or missing time-out to the literal "0". For example, UseRequestTimeOut
        /// false with "300" gives "0", true with null gives "0", and true with "300" gives "300".
        /// </summary>
        private MicroflowExpression GetRequestTimeOutExpression()
        {
            if (!UseRequestTimeOut || TimeOutExpression == null)
            {
                return MicroflowExpression.FromString("0");
            }
            return TimeOutExpression;
        }

        public override string GetCaption()
        {
            // The caption embeds the current HTTP method in upper case, so it changes whenever the
            // method changes.
            return Localizations.I18nWithContext("Call REST ({0})", "Microflow activity", this.HttpConfiguration.HttpMethod.ToUpperString());
        }

        public void RenameVariable(string oldName, string newName)
        {
            HttpConfiguration.RenameVariable(oldName, newName);
            RequestHandling.RenameVariable(oldName, newName);
            ResultHandling.RenameVariable(oldName, newName);
            ProxyConfiguration?.RenameVariable(oldName, newName);
            // The expression's RenameVariable returns an expression that is assigned back, so the
            // property has to be reassigned rather than only called.
            TimeOutExpression = TimeOutExpression?.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Gathers names into one list with no de-duplication, so a variable used in several parts
        /// can appear more than once.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            var result = new List<string>();
            HttpConfiguration.CollectVariableUsages(result);
            RequestHandling.CollectVariableUsages(result);
            ResultHandling.CollectVariableUsages(result);
            ProxyConfiguration?.CollectVariableUsages(result);
            // Uses the derived time-out, not TimeOutExpression. A disabled time-out therefore
            // contributes only the "0" literal, and variables in the stored expression are not
            // reported.
            result.AddRange(GetRequestTimeOutExpression().GetReferredVariables());
            return result;
        }

        public override void Postprocess()
        {
            base.Postprocess();
            // The time-out expression is post-processed with an Integer expression context after
            // the base step; it is skipped when null.
            TimeOutExpression?.PostProcess(CreateExpressionContext(DataType.Integer));
            RequestHandling.PostProcess();
            ProxyConfiguration?.PostProcess();
        }

        public DataType GetReturnType()
        {
            switch (ResultHandlingType)
            {
                case ResultHandlingType.Mapping:
                    // Falls back to Unknown when no import mapping call is set or its return type
                    // is null.
                    return ResultHandling.ImportMappingCall?.GetReturnType() ?? DataType.Unknown;
                case ResultHandlingType.String:
                    return DataType.String;
                case ResultHandlingType.HttpResponse:
                    return DataType.Object(SystemModule.HttpResponseId);
                case ResultHandlingType.FileDocument:
                    // A FileDocument result yields the variable's type only if it is an object
                    // type; otherwise it yields Unknown.
                    if (ResultHandling.VariableDataType.IsObject)
                    {
                        return ResultHandling.VariableDataType;
                    }
                    return DataType.Unknown;
                case ResultHandlingType.None:
                    return DataType.Void;
                default:
                    // Any ResultHandlingType value not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Called by the loader when this is loaded from an actual model file
        /// </summary>
        public RestCallAction(ActionActivity container) : base(container)
        {
            // Sets the defaults: custom request handling, no result handling, HttpResponse for
            // errors, time-out enabled at "300", default proxy, and no proxy configuration. A
            // default proxy with a null configuration passes the proxy checks in Check.
            _httpConfiguration = new UndoAware<HttpConfiguration>(this, new HttpConfiguration(this));
            _requestHandling = new UndoAware<RequestHandling>(this, new CustomRequestHandling(this));
            _requestHandlingType = new UndoAware<RequestHandlingType>(this, RequestHandlingType.Custom);
            _resultHandling = new UndoAware<ResultHandling>(this, new ResultHandling(this));
            _resultHandlingType = new UndoAware<ResultHandlingType>(this, ResultHandlingType.None);
            _errorResultHandlingType = new UndoAware<ErrorResultHandlingType>(this, ErrorResultHandlingType.HttpResponse);
            _useRequestTimeOut = new UndoAware<bool>(this, true);
            _timeOutExpression = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("300"));
            _requestProxyType = new UndoAware<RequestProxyType>(this, RequestProxyType.DefaultProxy);
            _proxyConfiguration = new UndoAware<ProxyConfiguration?>(this, null);
        }

        /// <summary>
        /// Reports only the time-out expression, under the label "Time out expression", and nothing
        /// when it is null.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (TimeOutExpression != null)
            {
                TimeOutExpression.CollectUsages(addUsage, this, "Time out expression");
            }
        }

        /// <summary>
        /// A fixed help page name that does not depend on the action's settings.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "call-rest-action";
        }
    }
}
