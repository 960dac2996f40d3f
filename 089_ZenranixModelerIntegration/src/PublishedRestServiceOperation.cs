using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.Services;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Represents an operation in a <see cref="PublishedRestServiceResource"/>.
    /// </summary>
    [SelectableElement]
    [ModelClass("Rest", "PublishedRestServiceOperation", SdkName = "Rest$PublishedRestServiceOperation")]
    public sealed class PublishedRestServiceOperation : DocumentObject<PublishedRestServiceResource>, IRestParameterContainer, IDescribable
    {
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DOCUMENTATION = "";
        public const string DEFAULT_PATH = "";
        public const bool DEFAULT_DEPRECATED = false;
        public const HttpMethod DEFAULT_HTTP_METHOD = HttpMethod.Get;
        public const ObjectHandlingBackupEnum DEFAULT_OBJECT_HANDLING_BACKUP = ObjectHandlingBackupEnum.Create;
        public const CommitEnum DEFAULT_COMMIT = CommitEnum.No;

        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<string> _path;
        private readonly UndoAware<bool> _deprecated;

        private readonly UndoAwareList<RestOperationParameter> parameters;

        private readonly UndoAware<HttpMethod> _httpMethod;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<ExportMappingIdentifier> _exportMappingId;
        private readonly UndoAware<ImportMappingIdentifier> _importMappingId;
        private readonly UndoAware<ObjectHandlingBackupEnum> _objectHandlingBackup;
        private readonly UndoAware<CommitEnum> _commit;

        public PublishedRestServiceOperation(PublishedRestServiceResource container) : base(container)
        {
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY, false);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
            _path = new UndoAware<string>(this, DEFAULT_PATH, false);
            _deprecated = new UndoAware<bool>(this, DEFAULT_DEPRECATED, false);
            parameters = new UndoAwareList<RestOperationParameter>(this);
            _httpMethod = new UndoAware<HttpMethod>(this, DEFAULT_HTTP_METHOD, false);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
            _exportMappingId = new UndoAware<ExportMappingIdentifier>(this, null, false);
            _importMappingId = new UndoAware<ImportMappingIdentifier>(this, null, false);
            _objectHandlingBackup = new UndoAware<ObjectHandlingBackupEnum>(this, DEFAULT_OBJECT_HANDLING_BACKUP, false);
            _commit = new UndoAware<CommitEnum>(this, DEFAULT_COMMIT, false);
        }

        /// <summary>
        /// MicroflowId must be assigned before the method is chosen, because Microflow resolves
        /// through it. The identifier must resolve, since its parameters are read straight away.
        /// </summary>
        public PublishedRestServiceOperation(PublishedRestServiceResource container, MicroflowIdentifier microflowIdentifier) : this(container)
        {
            MicroflowId = microflowIdentifier;
            // POST is chosen when the microflow takes an object or list that is not the
            // HttpRequest or HttpResponse system type, since that input has to come from a request
            // body. Otherwise the operation defaults to GET.
            HttpMethod = Microflow.GetParameters().Any(p => p.Type.IsObjectOrList
                && p.Type != SystemModuleDataTypes.HttpRequestType
                && p.Type != SystemModuleDataTypes.HttpResponseType )
                ? HttpMethod.Post
                : HttpMethod.Get;
        }

        /// <summary>
        /// All writes go through this setter, so the HEAD rule applies. The stored value lives in
        /// HttpMethodStorage.
        /// </summary>
        public HttpMethod HttpMethod
        {
            get => HttpMethodStorage;
            set
            {
                // A HEAD response has no body, so there is nothing for an export mapping to
                // produce. The mapping is cleared here and is not restored if the method later
                // changes back.
                if (value == HttpMethod.Head)
                {
                    ExportMappingId = null;
                }
                HttpMethodStorage = value;
            }
        }

        public IMicroflow Microflow => MicroflowId.Resolve<IMicroflow>(this);

        public ImportMapping ImportMapping => ImportMappingId.Resolve<ImportMapping>(this);

        public IExportMapping ExportMapping => ExportMappingId.Resolve<ExportMapping>(this);

        public string Name => Container.Name;

        /// <summary>
        /// Combines the method caption and the path, for example "GET /" followed by the resource
        /// name joined with the operation path. The leading slash is added here, not by Combine.
        /// </summary>
        public string LocationDescription => EnumUtil.GetCaption(HttpMethod) + " /" + UriUtil.Combine(Name, Path);

        public IEnumerable<RestOperationParameter> BodyParameters => Parameters.Where(p => p.ParameterType == RestOperationParameterType.Body);

        public string ResponseTypeDescription
        {
            get
            {
                // A missing microflow gives null rather than an empty description.
                if (Microflow == null)
                {
                    return null;
                }
                var returnTypeDescription = Microflow.ReturnType.ToString(true);
                // The " (binary)" suffix marks a file document returned as raw content, which
                // happens when no export mapping is set.
                var streaming = Microflow.ReturnType.CanBeUsedAs(Microflow, SystemModuleDataTypes.FileDocumentType) && ExportMappingId == null
                    ? " (binary)"
                    : string.Empty;

                return returnTypeDescription + streaming;
            }
        }

        public string Location(string rootUrl)
        {
            var path = UriUtil.Combine(Container.Location(rootUrl), Path);

            // Only query parameters take part. With example queries "page=1" and "size=10", the
            // result is path + "?page=1&size=10".
            var queryParameters = Parameters.Where(p => p.ParameterType == RestOperationParameterType.Query).Select(p => p.ExampleQuery);
            var queryString = string.Join("&", queryParameters);
            // When there are no query parameters, no trailing "?" is added.
            if (!string.IsNullOrEmpty(queryString))
            {
                return path + "?" + queryString;
            }

            return path;
        }

        /// <summary>
        /// Cuts the service path off the front of the runtime path. The service path has trailing
        /// slashes trimmed first, so the result keeps its leading slash. For example, service path
        /// "rest/orders/v1/" is trimmed to 14 characters, and runtime path
        /// "rest/orders/v1/item/{id}" gives "/item/{id}". The runtime path must be at least as long
        /// as the trimmed service path, or Substring throws.
        /// </summary>
        public string RelativeServicePath => GetPathRuntime().Substring(Container.Container.Path.TrimEnd('/').Length);

        public string PathWithoutParameterNames => PathParameters.RemoveParameterNames(Path);

        public string GetPathRuntime()
        {
            return UriUtil.Combine(Container.GetPathRuntime(), Path);
        }

        public IList<string> ParametersInPath => PathParameters.ParseParameters(Path);

        /// <summary>
        /// These helpers dereference Microflow, so callers must have checked that it resolves.
        /// </summary>
        private int CountOfHttpResponseParameter => Microflow.GetParameters().Count(p => p.Type == SystemModuleDataTypes.HttpResponseType);

        private int CountOfHttpRequestParameter => Microflow.GetParameters().Count(p => p.Type == SystemModuleDataTypes.HttpRequestType);

        private int CountOfFileDocumentParameter => Microflow.GetParameters().Count(p => p.Type.CanBeUsedAs(this, SystemModuleDataTypes.FileDocumentType));

        private bool MicroflowReturnsHttpResponse => Microflow.ReturnType == SystemModuleDataTypes.HttpResponseType;

        /// <summary>
        /// Path problems are always reported. The checks after the microflow null test need a
        /// resolved microflow, so a missing microflow reports CE0026 and stops.
        /// </summary>
        public void Check(IProblems problems)
        {
            foreach (var problem in CheckOperationPath())
            {
                problems.AddError(problem)
                        .AtProperty(this, nameof(Path));
            }
            // Placeholders are only compared with the parameter list when the path parses as
            // valid.
            if (PathParameters.IsValid(Path))
            {
                CheckPathParameters(problems);
            }

            CheckForBodyAndFormParameter(problems);

            if (Microflow == null)
            {
                problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED)
                        .At(this);
                //CE0026: The operation has no microflow selected
                return;
            }

            // The CE0346 to CE0349 failures stop the remaining checks. CE0350 does not, because
            // the method still returns true after reporting it.
            if (!CheckInputParametersAreValid(problems))
            {
                return;
            }

            CheckExportMappingIsValid(problems);

            if (Microflow.ReturnType == DataType.Binary)
            {
                problems.AddError(ProblemDescriptions.CE0341__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CANNOT_RETURN_BINARY)
                        .At(Microflow)
                        .At(this);
                return;
            }

            // Import mapping validity is only checked when body parameters are allowed for the
            // method. This keeps a body-under-GET error from also raising CE0353.
            if (CheckParameterTypes(problems))
            {
                CheckImportMappingIsValid(problems);
            }

            // The comparison with true treats a missing import mapping as false.
            if (ImportMapping?.HasParameter == true)
            {
                CheckImportMappingParameter(problems);
            }
        }

        private void CheckForBodyAndFormParameter(IProblems problems)
        {
            // Body and form parameters are collected once so the error can be attached to all of
            // them.
            var bodyOrFormParameters = Parameters.Where(p => 
                p.ParameterType == RestOperationParameterType.Body ||
                p.ParameterType == RestOperationParameterType.Form).ToList();

            var hasParameterWithBodyType = bodyOrFormParameters.Any(p => p.ParameterType == RestOperationParameterType.Body);
            var hasParameterWithFormType = bodyOrFormParameters.Any(p => p.ParameterType == RestOperationParameterType.Form);

            // A request body cannot be both a form and a single body value, so having both kinds
            // is an error.
            if (hasParameterWithBodyType && hasParameterWithFormType)
            {
                problems.AddError(ProblemDescriptions.CE6699__NO_FORM_AND_BODY_PARAMETERS)
                    .AtMany(bodyOrFormParameters);
            }
        }

        private void CheckImportMappingParameter(IProblems problems)
        {
            if (!ImportMapping.ParameterDataType.IsPrimitive)
            {
                //CE0342: You cannot use this import mapping because it takes an object as parameter
                problems.AddError(ProblemDescriptions.CE0342__CANT_USE_THIS_IMPORT_MAPPING_BECAUSE_IT_TAKES_OBJECT_AS_PARAMETER)
                        .At(this)
                        .At(ImportMapping);
            }

            var pathParameterCount = Parameters.Count(x => x.ParameterType == RestOperationParameterType.Path);
            // A primitive-parameter import mapping needs exactly one path parameter to feed it.
            // The only exception is POST, where zero path parameters is accepted.
            if (pathParameterCount == 0 && HttpMethod != HttpMethod.Post)
            {
                //CE0343: This operation uses an import mapping that requires a path parameter to be defined
                problems.AddError(ProblemDescriptions.CE0343__CURRENT_IMPORT_MAPPING_REQUIRES_PATH_PARAMETER)
                        .At(this);
            }
            else if (pathParameterCount > 1)
            {
                //CE0344: Multiple path parameters are not supported when import mapping with primitive parameter is used
                problems.AddError(ProblemDescriptions.CE0344__MULTIPLE_PATH_PARAMETERS_ARE_NOT_SUPPORTED_WHEN_IMPORT_MAPPING_WITH_PRIMITIVE_PARAMETER_USED)
                        .At(this);
            }
            else if (pathParameterCount == 1)
            {
                var pathParameter = Parameters.First(x => x.ParameterType == RestOperationParameterType.Path);
                // Names are compared case-sensitively here. No error is raised when the path
                // parameter has no microflow parameter of the same name.
                var pathMatchingMicroflowParameter = Microflow.GetParameters().FirstOrDefault(x => x.Name == pathParameter.Name);
                if (pathMatchingMicroflowParameter != null && ImportMapping.ParameterDataType != pathMatchingMicroflowParameter.Type)
                {
                    //CE0345: Path parameter 'X' is of type Y and cannot be used with import mapping that takes Z as its parameter
                    problems.AddError(ProblemDescriptions.CE0345__DATA_TYPE_MISMATCH(pathParameter.Name, pathMatchingMicroflowParameter.Type.ToString(), ImportMapping.ParameterDataType.ToString()))
                            .At(this)
                            .At(pathMatchingMicroflowParameter)
                            .At(ImportMapping);
                }
            }

            // The chosen backup handling is only constrained when the mapping allows its root
            // handling to be overridden.
            if (ImportMapping.RootObjectHandlingBackupAllowOverride && !ImportMapping.AllowedRootObjectHandlingBackupEnums.Contains(ObjectHandlingBackup))
            {
                problems.AddError(ProblemDescriptions.CE6701__OBJECT_BACKUP_HANDLING_IS_NOT_SET)
                        .At(this);
            }
        }

        private bool CheckInputParametersAreValid(IProblems problems)
        {
            // Each of these checks returns on its first failure, so at most one of CE0346 to
            // CE0349 is reported per run.
            if (CountOfHttpResponseParameter > 0 && MicroflowReturnsHttpResponse)
            {
                //CE0346: The microflow used in REST service operation '{ 0} ' should not have both system.HttpResponse parameter and return system.HttpResponse. This is probably a mistake.
                problems.AddError(ProblemDescriptions.CE0346__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_BOTH_SYSTEM)
                        .At(Microflow)
                        .At(this);
                return false;
            }

            if (CountOfHttpResponseParameter > 1)
            {
                //CE0347: Published microflow cannot have more than one parameter of type System.HttpResponse. This is probably a mistake.
                problems.AddError(ProblemDescriptions.CE0347__PUBLISHED_MICROFLOW_CANNOT_HAVE_MORE_THAN_ONE_HTTP_RESPONSE_PARAMETER)
                        .At(Microflow)
                        .At(this);
                return false;
            }

            if (CountOfHttpRequestParameter > 1)
            {
                //CE0348: The microflow used in REST service operation '{ 0} ' should not have more than one System.HttpRequest parameter. This is probably a mistake.
                problems.AddError(ProblemDescriptions.CE0348__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_SHOULD_NOT_HAVE_MORE_THAN_ONE_SYSTEM)
                        .At(Microflow)
                        .At(this);
                return false;
            }

            // Several file document parameters are only an error when the operation also has a
            // body parameter.
            if (CountOfFileDocumentParameter > 1)
            {
                //CE0349: The microflow used in REST service operation '{ 0} ' can have only one parameter of type System.FileDocument or Each<System.Image>. This is probably a mistake.
                if (Parameters.Any(x => x.ParameterType == RestOperationParameterType.Body))
                {
                    problems.AddError(ProblemDescriptions.CE0349__MICROFLOW_USED_IN_REST_SERVICE_OPERATION_CAN_HAVE_ONLY_ONE_PARAMETER_OF_TYPE_SYSTEM)
                            .At(Microflow)
                            .At(this);
                    return false;
                }
            }

            // Every microflow parameter other than HttpRequest and HttpResponse must be mapped by
            // some operation parameter's MicroflowParameterId. With unmapped parameters a and b,
            // the message gets "parameters that are not parameters" and "'a', 'b'".
            var operationParameterNames = Microflow.GetParameters()
                .Where(mf => mf.Type != SystemModuleDataTypes.HttpRequestType && mf.Type != SystemModuleDataTypes.HttpResponseType)
                .Where(mfParameter => Parameters.All(p => p.MicroflowParameterId != mfParameter.Identifier))
                .Select(mfParameter => $"'{mfParameter.Name}'")
                .ToArray();
            if (operationParameterNames.Any())
            {
                var parametersString = string.Join(", ", operationParameterNames);
                var parametersVerb = operationParameterNames.Length == 1
                    ? "a parameter that is not a parameter"
                    : "parameters that are not parameters";

                //CE0350: The microflow '{0}' has {1}: {2} that cannot map on a parameter of the operation.
                problems.AddError(ProblemDescriptions.CE0350__MICROFLOW_HAS_OF_OPERATION(Microflow.Name, parametersVerb, parametersString))
                        .At(this)
                        .At(Microflow);
            }
            return true;
        }

        /// <summary>
        /// This method is lazy, so nothing is checked until the result is enumerated. Each problem
        /// is yielded independently, so one path can produce several.
        /// </summary>
        public IEnumerable<ProblemDescription> CheckOperationPath()
        {
            if (!PathParameters.IsValid(Path))
            {
                //CE6548: Operation path contains reserved characters. Use % character if you want to use them in form of raw text.
                yield return ProblemDescriptions.CE6548__OPERATION_PATH_IS_NOT_VALID;
            }
            // Duplicate placeholder names are reported even when the path is otherwise invalid.
            var duplicateParameters = ParametersInPath.Duplicates().ToList();
            if (duplicateParameters.Any())
            {
                //CE6549: Operation path should not have two parameters with the same name: {0}
                yield return ProblemDescriptions.CE6549__OPERATION_PATH_SHOULD_NOT_HAVE_DUPLICATE_NAMES(string.Join(", ", duplicateParameters));
            }
            // Empty or whitespace paths skip the slash checks. Combine supplies the separators, so
            // a leading or trailing slash would double them.
            if (!string.IsNullOrWhiteSpace(Path))
            {
                if (Path.StartsWith("/"))
                {
                    //CE6550: Path shouldn't start with a slash '/' character
                    yield return ProblemDescriptions.CE6550__PATH_SHOULD_NOT_START_WITH_A_SLASH;
                }
                if (Path.EndsWith("/"))
                {
                    //CE6551: Path should not end with a slash '/' character
                    yield return ProblemDescriptions.CE6551__PATH_SHOULD_NOT_END_WITH_A_SLASH;
                }
            }
        }

        private bool CheckParameterTypes(IProblems problems)
        {
            var parametersWithInvalidTypes = BodyParameters
                .Select(p => $"'{p.Name}'")
                .ToList();

            // Every body parameter is listed in the message when the method cannot carry a body.
            if (!HttpMethod.MayHaveRequestBody() && parametersWithInvalidTypes.Any())
            {
                string otherParameters = string.Join(", ", parametersWithInvalidTypes);
                string theParameter = parametersWithInvalidTypes.Count == 1 ? "a parameter with an invalid type" : "parameters with invalid types";
                //CE0351: Using {0} ({1}) is not possible because HTTP method {2} cannot have body. Check parameters are not set as body or change the HttpMethod to POST, PUT or PATCH
                problems.AddError(ProblemDescriptions.CE0351__HTTP_METHOD_CANNOT_HAVE_BODY(theParameter, otherParameters, HttpMethod.ToUpperString()))
                        .At(Microflow)
                        .At(this);
                return false;
            }
            return true;
        }

        private void CheckPathParameters(IProblems problems)
        {
            var pathParameters = Parameters
                .Where(q => q.ParameterType == RestOperationParameterType.Path)
                .ToArray();

            // A placeholder counts as listed when some Path-type parameter has the same name,
            // ignoring case.
            var parametersNotInPath = ParametersInPath
                .Where(p => !pathParameters.Any(q => string.Equals(q.Name, p, StringComparison.OrdinalIgnoreCase)))
                .ToArray();

            // Placeholders in the path with no Path-type parameter of the same name are listed
            // together in one error.
            if (parametersNotInPath.Any())
            {
                var parameterNamesString = string.Join(", ", parametersNotInPath.Select(p => $"'{p}'"));
                var theParameter = parametersNotInPath.Length == 1 ? "a parameter that is not" : "parameters that are not";
                //CE0352: The operation path contains {theParameter} listed in the parameter list: {parameterNamesString}. Please modify the path or add this/these parameter(s) to the list of input parameters.
                problems.AddError(ProblemDescriptions.CE0352__OPERATION_PATH_CONTAINS_IN_PARAMETER_LIST(theParameter, parameterNamesString))
                        .At(this);
            }

            // Zip stops at the shorter sequence, so only placeholders that have a Path parameter
            // at the same position are compared. Names match ignoring case. Only the first
            // mismatch is reported, then the method returns. For example, path "{b}/{a}" with
            // parameters a, b fails on the first pair.
            foreach (var (operationPathParameter, numberParameter) in ParametersInPath.Zip(pathParameters, (p, q) => (p, q)))
            {
                if (!string.Equals(operationPathParameter, numberParameter.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var parameterNamesString = string.Join(", ", ParametersInPath.Select(p => $"'{p}'"));
                    //CE5014: The operations and parameters must be defined in the same order. Please reorder the parameter {parameterNamesString}
                    problems.AddError(ProblemDescriptions.CE5014__PATH_PARAMETERS_OUT_OF_ORDER(parameterNamesString))
                            .At(this);
                    return;
                }
            }
        }

        private void CheckImportMappingIsValid(IProblems problems)
        {
            // Without a body parameter there is no input for an import mapping.
            if (!BodyParameters.Any() && ImportMappingId != null)
            {
                //CE0353: REST service operation with path parameters (no body, i.e. not POST) shouldn't have import mapping. Please delete/remove import mapping
                problems.AddError(ProblemDescriptions.CE0353__REST_SERVICE_OPERATION_SHOULDNT_HAVE_IMPORT_MAPPING_WHEN_IT_DOESNT_HAVE_BODY_PARAMETER)
                        .At(this)
                        .At(Microflow);
            }
        }

        private void CheckExportMappingIsValid(IProblems problems)
        {
            // An object or list result needs an export mapping. The exceptions are a file document
            // (or anything usable as one), which is sent as a file, and an HttpResponse, which the
            // microflow fills itself.
            if (Microflow.ReturnType.IsObjectOrList && ExportMapping == null)
            {
                if (!Microflow.ReturnType.CanBeUsedAs(this, DataType.Object(SystemModule.FileDocumentId)) && !MicroflowReturnsHttpResponse)
                {
                    //CE0354: REST service operation needs to have export mapping defined if microflow returns object or list
                    problems.AddError(ProblemDescriptions.CE0354__REST_SERVICE_OPERATION_NEEDS_TO_HAVE_EXPORT_MAPPING_DEFINED_IF_MICROFLOW_RETURNS_OBJECT_OR_LIST)
                            .At(this)
                            .At(Microflow);
                    return;
                }
            }

            if (ExportMapping != null)
            {
                if (!Microflow.ReturnType.IsObjectOrList)
                {
                    //CE0355: When REST service operation has export mapping defined microflow should return object or list
                    problems.AddError(ProblemDescriptions.CE0355__WHEN_REST_SERVICE_OPERATION_HAS_EXPORT_MAPPING_DEFINED_MICROFLOW_SHOULD_RETURN_OBJECT_OR_LIST)
                            .At(this)
                            .At(Microflow);
                    return;
                }
            }

            // The mapping must accept the exact return type of the microflow, not just some object
            // or list.
            if (Microflow != null && ExportMapping != null && !ExportMapping.ParameterDataTypes.Contains(Microflow.ReturnType))
            {
                //CE0356: Export mapping 'ABC' does not support mapping type XYZ returned by microflow 'ABC' Please select valid export mapping or change mapping definition.
                problems.AddError(ProblemDescriptions.CE0356__EXPORT_MAPPING_DOES_NOT_SUPPORT_MAPPING_TYPE_RETURNED_BY_MICROFLOW(ExportMapping.Name, Microflow.ReturnType.ToString(), Microflow.Name))
                        .At(this)
                        .At(Microflow);
            }
        }

        /// <summary>
        /// Builds the signature for a new microflow. httpRequest and httpResponse always come
        /// first, followed by one String parameter per path placeholder in path order. For example,
        /// path "{id}/items/{itemId}" gives httpRequest, httpResponse, id, itemId.
        /// </summary>
        public void InitMicroflow(Microflow microflow)
        {
            var parameters = new List<NameAndType>
                                 {
                                     new NameAndType("httpRequest", SystemModuleDataTypes.HttpRequestType),
                                     new NameAndType("httpResponse", SystemModuleDataTypes.HttpResponseType)
                                 };

            // String is the return type when there is no export mapping, or when the mapping
            // accepts neither a list nor an object. HEAD always gets Void.
            var returnType = DataType.String;
            if (HttpMethod == HttpMethod.Head)
            {
                returnType = DataType.Void;
            }
            else if (ExportMapping != null)
            {
                // A list type accepted by the mapping wins over an object type.
                if (ExportMapping.ParameterDataTypes.Any(t => t.IsList))
                {
                    returnType = ExportMapping.ParameterDataTypes.First(t => t.IsList);
                }
                else if (ExportMapping.ParameterDataTypes.Any(t => t.IsObject))
                {
                    returnType = ExportMapping.ParameterDataTypes.First(t => t.IsObject);
                }
            }

            parameters.AddRange(ParametersInPath.Select(parameter => new NameAndType(parameter, DataType.String)));
            microflow.InitParametersAndReturnType(parameters, returnType);
            // The microflow must already contain at least one end event, because index 0 is read
            // without a check.
            microflow.GetAll<EndEvent>()[0].ReturnValue = MicroflowExpression.FromString("empty");

            // The new microflow gets the same allowed roles as the service containing this
            // operation's resource.
            microflow.AllowedRoleIds.AddRange(Container.Container.AllowedRoleIds);
            microflow.Documentation = Documentation;
        }

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            switch (descriptionType)
            {
                case DescriptionType.Type:
                    return "Operation";
                default:
                    return Localizations.I18n("Operation {0}", LocationDescription);
            }
        }

        public void RemoveParameter(RestOperationParameter parameter)
        {
            // Removing the last body parameter also clears the import mapping, since it would have
            // no body to read from. A null parameter skips this step, because the null-conditional
            // comparison is false.
            if (parameter?.ParameterType == RestOperationParameterType.Body 
                && !Parameters.Any(p => p != parameter && p.ParameterType == RestOperationParameterType.Body))
            {
                ImportMappingId = null;
            }

            Parameters.Remove(parameter);
        }
        #region Model Properties

        /// <summary>
        /// Summary of the published rest service operation.
        /// </summary>
        [ModelProperty("Summary", RetentionType.Persistent, SdkName = "summary")]
        public string Summary
        {
            get => _summary.Value;
            set => _summary.Value = value;
        }

        /// <summary>
        /// The documentation of the published rest service operation.
        /// </summary>
        [ModelProperty("Documentation", RetentionType.Persistent, SdkName = "documentation")]
        public string Documentation
        {
            get => _documentation.Value;
            set => _documentation.Value = value;
        }

        /// <summary>
        /// Path of the operation.
        /// </summary>
        [ModelProperty("Path", RetentionType.Persistent, SdkName = "path")]
        public string Path
        {
            get => _path.Value;
            set => _path.Value = value;
        }

        /// <summary>
        /// Whether the operation is deprecated.
        /// </summary>
        [ModelProperty("Deprecated", RetentionType.Persistent, SdkName = "deprecated")]
        public bool Deprecated
        {
            get => _deprecated.Value;
            set => _deprecated.Value = value;
        }

        /// <summary>
        /// Used by storage and should not be invoked by any client.
        /// </summary>
        [ModelProperty("PathRuntime", RetentionType.Calculated, SdkName = "pathRuntime")]
        private string PathRuntime => GetPathRuntime();

        /// <summary>
        /// List of parameters for path, form or body.
        /// </summary>
        [ModelProperty("Parameters", RetentionType.ComponentUnordered, SdkName = "parameters", Mergeable = true)]
        public IList<RestOperationParameter> Parameters => parameters;

        /// <summary>
        /// Corresponding HTTP method of the operation.
        /// </summary>
        [ModelProperty("HttpMethod", RetentionType.ComponentUnordered, SdkName = "httpMethod")]
        private HttpMethod HttpMethodStorage
        {
            get => _httpMethod.Value;
            set => _httpMethod.Value = value;
        }

        /// <summary>
        /// The microflow that should be executed when this operation is called.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.ComponentUnordered, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get => _microflowId.Value;
            set => _microflowId.Value = value;
        }

        /// <summary>
        /// Mapping for the export of the objects from 3nd party systems to Zenranix regarding JSON, XML, Text or Binary file.
        /// </summary>
        [ModelProperty("ExportMapping", RetentionType.ComponentUnordered, SdkName = "exportMapping", Optional = true)]
        public ExportMappingIdentifier ExportMappingId
        {
            get => _exportMappingId.Value;
            set => _exportMappingId.Value = value;
        }

        /// <summary>
        /// Mapping for the import of the objects from 3nd party systems to Zenranix regarding JSON or XML Document.
        /// </summary>
        [ModelProperty("ImportMapping", RetentionType.ComponentUnordered, SdkName = "importMapping", Optional = true)]
        public ImportMappingIdentifier ImportMappingId
        {
            get => _importMappingId.Value;
            set => _importMappingId.Value = value;
        }

        /// <summary>
        /// Specifies what should happen with object and children(objects related from the root object by its associations using "Store only" RuleInfo)
        /// - Create:
        ///   All objects will be created.
        /// - Fail:
        ///   All objects will be return as result without creating them.
        /// - When not found:
        ///   Matching objects will be search by a key with an optional default value enabled.
        /// </summary>
        [ModelProperty("ObjectHandlingBackup", RetentionType.ComponentUnordered, SdkName = "objectHandlingBackup")]
        public ObjectHandlingBackupEnum ObjectHandlingBackup
        {
            get => _objectHandlingBackup.Value;
            set => _objectHandlingBackup.Value = value;
        }

        /// <summary>
        /// Decides whether changes to objects are committed after the import microflow ends
        /// - Yes:
        ///   All objects - including the root and all other imported objects - will be committed.
        /// - Yes without events:
        ///   Same as Yes. In addition, no events are fired and no validation is run.
        /// - No:
        ///   Nothing will be committed automatically.
        /// </summary>
        [ModelProperty("Commit", RetentionType.ComponentUnordered, SdkName = "commit")]
        public CommitEnum Commit
        {
            get => _commit.Value;
            set => _commit.Value = value;
        }
        #endregion

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The callback reports whether the service has any authentication type configured.
            addUsage(this, MicroflowId, "Microflow", null, () =>
            {
                return Container.Container.AuthenticationTypes.Count > 0;
            });
            addUsage(this, ExportMappingId, "Export mapping");
            addUsage(this, ImportMappingId, "Import mapping");
        }

        public override String GetHelpPageName()
        {
            return "published-rest-operation";
        }
    }
}
