/*
 * Models a published REST service document: its URL path, display name, version, resources, and
 * authentication settings (accepted types, a custom authentication microflow with mapped
 * parameters, CORS configuration and allowed module roles). Every stored value sits in an
 * undo-aware wrapper owned by the document, so property edits take part in undo. Check gathers all
 * validation: duplicate resource names, path rules, security consistency with the project's
 * security level, a non-empty service name, and the authentication microflow's signature.
 * IsValidOpenApi reruns a subset of these checks into a throwaway problem list. The schema getters
 * build OpenAPI 2 or 3 text on demand from the current model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using static Zenranix.Modeler.Common.ProblemDescriptions;

namespace Zenranix.Modeler.Integration {

    [ModelClass("Rest", "PublishedRestService", SdkName = "Rest$PublishedRestService")]
    public sealed class PublishedRestService : NamedDocument, IModuleRoleSelectorDocument, IRestParameterContainer, IRequestHandlerDocument, RestServices.Publish.IHasRestAuthentication {
        /// <summary>
        /// Chains to the private two-argument constructor with the empty default name, so the init
        /// block that fills ServiceName and Path never runs and both stay empty.
        /// </summary>
        [UsedImplicitly]
        private PublishedRestService(IFolder container) : this(container, DEFAULT_SERVICE_NAME) { }

        public const string DEFAULT_PATH = "";
        public const string DEFAULT_SERVICE_NAME = "";
        public const string DEFAULT_VERSION = "1.0.0";

        private readonly UndoAware<string> _path;
        private readonly UndoAware<string> _serviceName;
        private readonly UndoAware<string> _version;

        /// <summary>
        /// Basic and Session, the same pair the private constructor seeds into the authentication
        /// type list.
        /// </summary>
        public static readonly IEnumerable<RestAuthenticationType> DefaultAuthenticationTypes = new List<RestAuthenticationType> { RestAuthenticationType.Basic, RestAuthenticationType.Session };
        private readonly UndoAwareList<RestAuthenticationType> authenticationTypes;
        private readonly UndoAware<MicroflowIdentifier> _authenticationMicroflowId;
        private readonly UndoAware<CorsConfiguration> _corsConfiguration;
        private readonly UndoAwareList<ModuleRoleIdentifier> allowedRoleIds;
        private readonly UndoAwareList<PublishedRestServiceResource> resources;
        private readonly UndoAwareList<RestOperationParameter> parameters;

        /// <summary>
        /// When init is true, the defaults are set inside one UndoManager.JustDo call. ServiceName
        /// is the name with underscores turned into spaces, so "Order_API" becomes "Order API".
        /// Path is built by DefaultPath from the same name. A null name yields a null ServiceName.
        /// </summary>
        public PublishedRestService(IFolder container, string name, bool init = true) : this(container, name) {
            if (!init) {
                return;
            }
            UndoManager.JustDo(this, () => {
                ServiceName = name?.Replace("_", " ");
                Path = DefaultPath(name);
            });
        }

        /// <summary>
        /// Creates each undo-aware field with this document as owner. Fields start at the class
        /// defaults, with Basic and Session as authentication types and every list empty.
        /// </summary>
        private PublishedRestService(IFolder container, string name) : base(container, name) {
            _path = new UndoAware<string>(this, DEFAULT_PATH);
            _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            authenticationTypes = new UndoAwareList<RestAuthenticationType>(this, new[] { RestAuthenticationType.Basic, RestAuthenticationType.Session });
            _authenticationMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            _corsConfiguration = new UndoAware<CorsConfiguration>(this, null);
            allowedRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            resources = new UndoAwareList<PublishedRestServiceResource>(this);
            parameters = new UndoAwareList<RestOperationParameter>(this);
        }

        #region Core
        /// <summary>
        /// Built from the containing module's identifier and the current Name on every access, so a
        /// rename changes the result.
        /// </summary>
        [Browsable(false)]
        public PublishedRestServiceIdentifier Identifier => new PublishedRestServiceIdentifier(this.GetModule().Identifier, Name);

        /// <summary>
        /// Counts as used implicitly as soon as the service has at least one resource.
        /// </summary>
        public override bool UsedImplicitly => Resources.Any();

        public string Location(string rootUrl) => UriUtil.Combine(rootUrl, Path);

        /// <summary>
        /// Takes the path up to its first slash, so "rest/orders/v1" gives "rest". A path without a
        /// slash is returned whole.
        /// </summary>
        public string HandlerName => Path.Contains("/") ? Path.Substring(0, Path.IndexOf("/", StringComparison.Ordinal)) : Path;
        public string DocHandlerName => "rest-doc";
        public IList<UserRoleIdentifier> GetAllowedUserRoleIds() => SecuredElementUtil.GetAllowedUserRoleIds(this);

        /// <summary>
        /// The name is turned into a single path segment (lower case, without illegal characters
        /// or underscores), then wrapped as "rest/&lt;segment&gt;/v1".
        /// </summary>
        private static string DefaultPath(string name) => $"rest/{RestValidation.ToPathPart(name)}/v1";

        #endregion

        #region security

        [ModelProperty("AuthenticationTypes", RetentionType.System, SdkName = "authenticationTypes")]
        public IList<RestAuthenticationType> AuthenticationTypes => authenticationTypes;

        /// <summary>
        /// Runtime-only view. It converts the stored types against the project's security settings
        /// each time it is read.
        /// </summary>
        [ModelProperty("AuthenticationTypesRuntime", RetentionType.RuntimeOnly, SdkName = "authenticationTypesRuntime")]
        private IList<RestAuthenticationType> AuthenticationTypesRuntime => GetAuthenticationTypesRuntime();

        [ModelProperty("AuthenticationMicroflow", RetentionType.Document, SdkName = "authenticationMicroflow", Optional = true)]
        public MicroflowIdentifier AuthenticationMicroflowId {
            get => _authenticationMicroflowId.Value;
            set => _authenticationMicroflowId.Value = value;
        }

        public IMicroflow AuthenticationMicroflow => IdentifierUtil.Resolve(AuthenticationMicroflowId, this);

        [ModelProperty("CorsConfiguration", RetentionType.Document, SdkName = "corsConfiguration", Optional = true)]
        public CorsConfiguration CorsConfiguration {
            get => _corsConfiguration.Value;
            // A non-null configuration gets this service as its Container, which ties it to this
            // document. Assigning null only clears the value.
            set {
                _corsConfiguration.Value = value;
                if (value != null) {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("AllowedRoles", RetentionType.System, SdkName = "allowedRoles")]
        public IList<ModuleRoleIdentifier> AllowedRoleIds => allowedRoleIds;

        [ModelProperty("AllowedUserRoles", RetentionType.RuntimeOnly, SdkName = "allowedUserRoles")]
        private IList<UserRoleIdentifier> AllowedUserRoleIds => GetAllowedUserRoleIds();


        /// <summary>
        /// Runs the base checks first, then service-level checks in a fixed order.
        /// </summary>
        public override void Check(IProblems problems) {
            base.Check(problems);
            // One error per duplicated name, not one per duplicate resource.
            foreach (var grouping in Resources.GroupBy(r => r.Name).Where(g => g.Count() > 1)) {
                problems.AddError(CE0331__DUPLICATE_RESOURCE_NAME(grouping.Key)).At(this);
            }

            var pathValidation = ValidatePath(Path);
            // An error is added only when validation failed, and it is placed at the "Location"
            // property. The Do below adds the conflicting element's location only when validation
            // supplied one.
            var pathProblem = problems.AddErrorIfHasValue(pathValidation.Select(p => p.Item1)).At(this, "Location");
            pathValidation.Do(p => p.Item2.Do(loc => { pathProblem.At(loc); }));
            CheckSecurity(problems);
            CheckServiceName(problems);
            CheckAuthenticationMicroflow(problems);
        }

        
        /// <summary>
        /// Lighter than Check. It skips the security and authentication microflow checks but does
        /// run each resource's and each operation's own Check.
        /// </summary>
        public bool IsValidOpenApi() {
            if (ValidatePath(Path).HasValue) {
                return false;
            }
            // Distinct names fewer than resources means a duplicate exists. Example: names a, b, a
            // give 2 distinct against 3 resources.
            if (Resources.Select(r => r.Name).Distinct().Count() != Resources.Count) {
                return false;
            }

            // A throwaway collection, so nothing here is reported in the project's problem list.
            var problems = new Problems(null);
            CheckServiceName(problems);
            foreach (var resource in Resources) {
                resource.Check(problems);
                foreach (var operationv2 in resource.Operations) {
                    operationv2.Check(problems);
                }
            }

            return !problems.HasErrors;
        }

        /// <summary>
        /// Runs only when Microflow is among the authentication types. A missing microflow yields
        /// one error and stops the rest of the checks.
        /// </summary>
        private void CheckAuthenticationMicroflow(IProblems problems) {
            if (!authenticationTypes.Contains(RestAuthenticationType.Microflow)) {
                return;
            }
            var microflow = AuthenticationMicroflow;
            if (microflow == null) {
                problems.AddError(CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION).At(this);
                return;
            }
            // Collects every parameter whose type is neither the HTTP request nor the HTTP
            // response type and is not primitive. Any such parameter raises CE0335.
            var parametersWithSupportedTypes = microflow.GetParameters().Where(arg => arg.Type != SystemModuleDataTypes.HttpResponseType &&
                                                                                      arg.Type != SystemModuleDataTypes.HttpRequestType &&
                                                                                      !arg.Type.IsPrimitive).ToList();
            // The return type must be usable as the System user type.
            if (!microflow.ReturnType.CanBeUsedAs(microflow, SystemModuleDataTypes.UserType)) {
                problems.AddError(CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(microflow.Name)).At(this);
            }
            if (parametersWithSupportedTypes.Any()) {
                problems.AddError(CE0335__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM).At(this);
            }
            // Every parameter other than the HTTP request or response must be matched by some
            // entry in Parameters through its MicroflowParameterId. The unmatched names are quoted
            // for the message.
            var notMappedParameters = microflow.GetParameters()
                                               .Where(mf => mf.Type != SystemModuleDataTypes.HttpRequestType && mf.Type != SystemModuleDataTypes.HttpResponseType)
                                               .Where(mfParameter => Parameters.All(p => p.MicroflowParameterId != mfParameter.Identifier))
                                               .Select(mfParameter => $"'{mfParameter.Name}'").ToArray();


            if (notMappedParameters.Any()) {
                var paramNames = string.Join(", ", notMappedParameters);
                // Chooses singular or plural wording. One name gives " ('token') is" and two give
                // "s ('a', 'b') are".
                string article = notMappedParameters.Length == 1 ? $" ({paramNames}) is" : $"s ({paramNames}) are";
                // The error is placed at both this service and the microflow.
                problems.AddError(CE0336__MICROFLOW_NOT_PRESENT_IN_CUSTOM_AUTHENTICATION_PARAMETER_LIST(article)).At(this).At(microflow);
            }
        }


        /// <summary>
        /// With security set to CheckNothing, only leftover custom authentication settings are
        /// errors. Otherwise roles and authentication settings must agree.
        /// </summary>
        private void CheckSecurity(IProblems problems) {
            if (this.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing) {
                if (AuthenticationMicroflowId != null || Parameters.Any()) {
                    problems.AddError(CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED).At(this);
                }
            } else {
                // Roles are required only when some authentication type is enabled. An empty type
                // list needs no role.
                if (AuthenticationTypes.Any() && !allowedRoleIds.Any()) {
                    problems.AddError(CE0338__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_REST_SERVICE_TO_BE_ACCESSIBLE).At(this);
                }
                // Without the Microflow type, a selected microflow or any mapped parameter is left
                // over and reported.
                if (!AuthenticationTypes.Contains(RestAuthenticationType.Microflow)) {
                    if (AuthenticationMicroflowId != null) {
                        problems.AddError(CE6601__AUTHENTICATION_MICROFLOW_WITH_CUSTOM_AUTHENTICATION_DISABLED).At(this);
                    }
                    if (Parameters.Any()) {
                        problems.AddError(CE6602__AUTHENTICATION_MICROFLOW_PARAMETERS_WITH_CUSTOM_AUTHENTICATION_DISABLED).At(this);
                    }
                }
                SecuredElementUtil.CheckAllowedRolesValid(this, problems);
            }
        }

        /// <summary>
        /// True only when the project's security level is something other than CheckNothing and
        /// Basic is among the selected types.
        /// </summary>
        public bool BasicSecurityEnabled => this.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing && AuthenticationTypes.Contains(RestAuthenticationType.Basic);

        private void CheckServiceName(IProblems problems) {
            if (string.IsNullOrEmpty(ServiceName)) {
                // Unlike the other service errors, this one is added without a location.
                problems.AddError(CE0339__SERVICE_NAME_CANNOT_BE_EMPTY);
            }
        }
        #endregion

        /// <summary>
        /// Clear and AddRange run inside one PropDo, so replacing the role set is a single undoable
        /// step.
        /// </summary>
        public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds) {
            UndoManager.PropDo(this, "allowed roles", () => {
                allowedRoleIds.Clear();
                allowedRoleIds.AddRange(roleIds);
            });
        }

        public void SetAuthenticationMicroflow(MicroflowIdentifier microflowIdentifier) {
            UndoManager.PropDo(this, "set authentication microflow", () => {
                AuthenticationMicroflowId = microflowIdentifier;
            });
        }

        [ModelProperty("Path", RetentionType.Document, SdkName = "path")]
        public string Path {
            get => _path.Value;
            set => _path.Value = value;
        }

        [ModelProperty("ServiceName", RetentionType.Document, SdkName = "serviceName")]
        public string ServiceName {
            get => _serviceName.Value;
            set => _serviceName.Value = value;
        }

        [ModelProperty("Version", RetentionType.Document, SdkName = "version")]
        public string Version {
            get => _version.Value;
            set => _version.Value = value;
        }

        [ModelProperty("Resources", RetentionType.Document, SdkName = "resources", Mergeable = true)]
        public IList<PublishedRestServiceResource> Resources => resources;

        [ModelProperty("OpenApi2Schema", RetentionType.RuntimeOnly, SdkName = "openApi2Schema")]
        private string OpenApi2Schema => GetOpenApi2Schema();

        public string GetOpenApi2Schema() {
            // The generator builds the schema model from this service, and the V2 serializer turns
            // it into text.
            var schema = OpenApiGenerator.Generate(this);
            return OpenApiV2Serializer.Serialize(schema);
        }

        [ModelProperty("OpenApi3Schema", RetentionType.RuntimeOnly, SdkName = "openApi3Schema")]
        private string OpenApi3Schema => GetOpenApi3Schema();

        /// <summary>
        /// Resolves the builder from the service locator and asks for non-terse output.
        /// </summary>
        private string GetOpenApi3Schema() => GetOpenApi3Schema(ServiceLocator.ObsoleteResolve<IOpenApiBuilder>(), terseOutput: false);

        public string GetOpenApi3Schema(IOpenApiBuilder openApiBuilder, bool terseOutput) => 
            OpenApiSerializer.Serialize(openApiBuilder.Build(this), terseOutput);

        [ModelProperty("Parameters", RetentionType.Document, SdkName = "parameters", Mergeable = true)]
        public IList<RestOperationParameter> Parameters => parameters;

        public static OpenApiParameters OpenApiParameters(string rootUrl) {
            Uri uri;
            try {
                uri = new Uri(rootUrl);
            } catch (UriFormatException) {
                uri = new Uri("http://localhost:8080/");
            }

            string applicationRootUrlPath = StringUtil.EnsureEndsWith(uri.AbsolutePath, "/");

            return new OpenApiParameters {
                Host = uri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped),
                Scheme = uri.Scheme,
                ApplicationRootUrl = StringUtil.EnsureEndsWith(uri.AbsoluteUri, "/"),
                ApplicationRootUrlPath = applicationRootUrlPath
            };
        }

        /// <summary>
        /// Checks run in order and only the first failure is returned: a leading slash, then a
        /// conflict with another URI prefix in the project (which may carry the conflicting
        /// location), then general path syntax with slashes allowed. None means the path is valid.
        /// </summary>
        public Option<(ProblemDescription, Option<ILocation>)> ValidatePath(string path, bool allowEmpty = false) {
            if (path.StartsWith("/")) {
                return (CE3471__PATH_STARTS_WITH_SLASH, Option.None);
            }

            var project = this.GetProject();

            var conflict = RestValidation.ValidateUriPrefix(path, project);
            if (conflict != null) {
                return Option.From((conflict.Value.Item1, Option.From(conflict.Value.Item2)));
            }

            if (!RestValidation.IsValidUriPath(path, allowEmpty, allowSlash: true)) {
                return (CE3469__INVALID_PATH, Option.None);
            }

            return Option.None;
        }

        /// <summary>
        /// Normalises by slash count. "rest" becomes "rest/". "rest/" and "a/b" stay unchanged.
        /// "rest/orders/" becomes "rest/orders", with every trailing slash removed.
        /// </summary>
        public static string FixPath(string path) {
            switch (path.Count(c => c == '/')) {
                case 0:
                    return path + "/";
                case 1:
                    return path;
                default:
                    return path.TrimEnd('/');
            }
        }

        /// <summary>
        /// Returns null when the name is acceptable. A name must be a valid single path segment, so
        /// slashes are not allowed.
        /// </summary>
        public Validation ValidateResourceName(string name, PublishedRestServiceResource existingResource = null) {
            if (!RestValidation.IsValidUriPath(name, false, false)) {
                return Validation.FromString(ValidationType.Error, "The resource name should be a well-formed uri string.");
            }

            // existingResource is skipped so a resource can keep its own name when edited. This
            // comparison is case-sensitive.
            if (Resources.Any(p => p != existingResource && p.Name == name)) {
                var message = $"There is already a resource named '{name}' in this service.";
                return Validation.FromString(ValidationType.Error, message);
            }

            return null;
        }

        public PublishedRestServiceResource CreateResource(string suggestedResourceName) {
            // Uniqueness here ignores case, so "Orders" beside an existing "orders" gets a new
            // unique name.
            var uniqueName = StringUtil.GetUniqueNameIgnoreCase(suggestedResourceName, Resources.Select(r => r.Name));
            var newResource = new PublishedRestServiceResource(this) { Name = uniqueName };
            Resources.Add(newResource);
            return newResource;
        }

        /// <summary>
        /// Exposes the custom authentication as a parameter container: the authentication microflow
        /// is the target, with no import mapping and no path parameters.
        /// </summary>
        public IMicroflow Microflow => AuthenticationMicroflow;
        
        public ImportMapping ImportMapping => null;
        
        public MicroflowIdentifier MicroflowId => AuthenticationMicroflowId;
        
        public ImportMappingIdentifier ImportMappingId => null;

        public IList<string> ParametersInPath => new List<string>();

        public string LocationDescription => "Custom authentication";

        public void RemoveParameter(RestOperationParameter parameter) {
            // Removes the parameter directly from the undo-aware list.
            Parameters.Remove(parameter);
        }

        private IList<RestAuthenticationType> GetAuthenticationTypesRuntime() => authenticationTypes.ToRuntime(this.GetProject().Security);

        /// <summary>
        /// The authentication microflow id is reported as is, then one usage is added for each
        /// allowed role.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage) {
            addUsage(this, AuthenticationMicroflowId, "Authentication microflow");
            foreach (var allowedRoleId in AllowedRoleIds) {
                addUsage(this, allowedRoleId, "Allowed roles");
            }
        }

        public override string GetHelpPageName() {
            return "published-rest-services";
        }
    }
}
