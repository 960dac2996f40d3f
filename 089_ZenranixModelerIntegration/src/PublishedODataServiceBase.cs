/*
 * Base for published OData service documents. It keeps undo-aware settings: namespace, path,
 * service name, resources, association publishing, version, authentication microflow and types,
 * summary, description, and the character-replacement and generalization flags. Defaults come from
 * the constructor. Check runs the base checks, then the service name, namespace, authentication
 * and path checks, and each failure adds its own error, so several can be reported at once. The
 * static validators return a Result and touch no instance state, so they can also be called
 * outside Check. PathOverlaps compares this service's path with another service's path and
 * resources. Subclasses supply the token and example URIs.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Projects.Security;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    [ModelClass("Rest", "PublishedRestServiceBaseImpl")]
    public abstract class PublishedODataServiceBase : NamedDocument, IPublishedODataServiceBase
    {
        private const string DEFAULT_VERSION = "1.0.0";

        private readonly UndoAware<string> _namespaceName;
        private readonly UndoAware<string> _path;
        private readonly UndoAware<string> _serviceName;
        private readonly UndoAwareList<PublishedODataResource> _resources;
        private readonly UndoAware<bool> _publishAssociations;
        private readonly UndoAware<string> _version;
        private readonly UndoAware<MicroflowIdentifier> _authenticationMicroflowId;
        private readonly UndoAwareList<RestAuthenticationType> authenticationTypes;
        private readonly UndoAware<string> _summary;
        private readonly UndoAware<string> _description;
        private readonly UndoAware<bool> _replaceIllegalChars;
        private readonly UndoAware<bool> _useGeneralization;

        /// <summary>
        /// Placeholder text for the application root URL, available to subclasses when building
        /// their URIs.
        /// </summary>
        protected const string applicationRootUrlToken = "{applicationRootUrl}";
        public abstract string TokenUri { get; }
        public abstract string ExampleUri { get; }

        protected PublishedODataServiceBase(IFolder container, string name)
            : base(container, name)
        {
            // Defaults for a document named "Orders": path "Orders/v1", service name "Orders",
            // version "1.0.0", associations published, and HTTP basic as the only authentication
            // type.
            _namespaceName = new UndoAware<string>(this, "DefaultNamespace");
            _path = new UndoAware<string>(this, name + "/v1");
            _serviceName = new UndoAware<string>(this, name);
            _resources = new UndoAwareList<PublishedODataResource>(this);
            _publishAssociations = new UndoAware<bool>(this, true);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _authenticationMicroflowId = new UndoAware<MicroflowIdentifier>(this);
            authenticationTypes = new UndoAwareList<RestAuthenticationType>(this, RestAuthenticationType.HttpBasic);
            _summary = new UndoAware<string>(this, "");
            _description = new UndoAware<string>(this, "");
            _replaceIllegalChars = new UndoAware<bool>(this, false);
            _useGeneralization = new UndoAware<bool>(this, false);
        }

        [UsedImplicitly]
        protected PublishedODataServiceBase(IFolder container)
            : this(container, "")
        {
        }

        public string NamespaceName
        {
            get { return _namespaceName.Value; }
            set { _namespaceName.Value = value; }
        }

        public string Path
        {
            get
            {
                return _path.Value;
            }
            set
            {
                // Leading and trailing slashes are stripped, so "/api/v1/" is stored as "api/v1";
                // PathOverlaps compares these trimmed forms.
                _path.Value = value.TrimStart('/').TrimEnd('/');
            }
        }

        public string ServiceName
        {
            get
            {
                return _serviceName.Value;
            }
            set
            {
                _serviceName.Value = value;
            }
        }

        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("ReplaceIllegalChars", RetentionType.Default)]
        public bool ReplaceIllegalChars
        {
            get { return _replaceIllegalChars.Value; }
            set { _replaceIllegalChars.Value = value; }
        }

        /// <summary>
        /// Always true, so the document counts as used whether or not anything references it.
        /// </summary>
        public override bool UsedImplicitly
        {
            get { return true; }
        }

        public IList<PublishedODataResource> Resources
        {
            // Returns the live undo-aware list, so callers can change the resources directly.
            get { return this._resources; }
        }

        public MicroflowIdentifier AuthenticationMicroflowId
        {
            get { return _authenticationMicroflowId.Value; }
            set { _authenticationMicroflowId.Value = value; }
        }

        public IMicroflow AuthenticationMicroflow
        {
            // Resolves the reference on every read, so a renamed or deleted microflow is reflected
            // at once.
            get { return AuthenticationMicroflowId.Resolve(this); }
        }

        public IList<RestAuthenticationType> AuthenticationTypes => authenticationTypes;

        /// <summary>
        /// Transient value, computed on each read from the configured types and the project's
        /// security settings.
        /// </summary>
        [ModelProperty("AuthenticationTypesRuntime", RetentionType.Transient)]
        private IList<RestAuthenticationType> AuthenticationTypesRuntime => GetAuthenticationTypesRuntime();

        [ModelProperty("PublishAssociations", RetentionType.Default, Optional = true)]
        public bool PublishAssociations
        {
            get
            {
                return _publishAssociations.Value;
            }
            set
            {
                _publishAssociations.Value = value;
            }
        }

        public string Version
        {
            get
            {
                return _version.Value;
            }
            set
            {
                _version.Value = value;
            }
        }

        public bool UseGeneralization
        {
            get
            {
                return this._useGeneralization.Value;
            }
            set
            {
                this._useGeneralization.Value = value;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            Result validateServiceNameResult = ValidateServiceName(ServiceName);
            problems.AddErrorIfFailed(validateServiceNameResult).At(this);

            Result validateNamespaceNameResult = ValidateNamespaceName(NamespaceName);
            problems.AddErrorIfFailed(validateNamespaceNameResult).At(this);

            CheckWithMicroflow(problems);

            Result validatePathResult = ValidatePath(Path);
            problems.AddErrorIfFailed(validatePathResult).At(this);
        }

        private void CheckWithMicroflow(IProblems problems)
        {
            // With security set to CheckNothing, having an authentication microflow set is itself
            // an error, and the microflow checks below are skipped. Otherwise those checks run
            // only when Microflow is one of the authentication types.
            if (this.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                if (this.AuthenticationMicroflowId != null)
                {
                    problems.AddError(ProblemDescriptions.CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED).At(this);
                }
            }
            else if (authenticationTypes.Contains(RestAuthenticationType.Microflow))
            {
                IMicroflow authenticationMicroflow = this.AuthenticationMicroflow;
                if (authenticationMicroflow == null)
                {
                    problems.AddError(ProblemDescriptions.CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION).AtProperty(this, "Microflow");
                    // Stops here because the remaining checks need the microflow.
                    return;
                }

                // The microflow's return type must be usable as the system user type.
                if (false == authenticationMicroflow.ReturnType.CanBeUsedAs(authenticationMicroflow, SystemModuleDataTypes.UserType))
                {
                    problems.AddError(ProblemDescriptions.CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(authenticationMicroflow.Name)).At(this);
                }

                // http request and response are the only allowed system parameters
                if (authenticationMicroflow.GetParameters().Where(arg => arg.Type != SystemModuleDataTypes.HttpResponseType && arg.Type != SystemModuleDataTypes.HttpRequestType).ToList().Any())
                {
                    problems.AddError(ProblemDescriptions.CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM).At(this);
                }
            }
        }

        public static Result ValidateServiceName(string serviceName)
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                return Result.Failure(ProblemDescriptions.CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY);
            }

            return Result.Success();
        }

        public static Result ValidateNamespaceName(string namespaceName)
        {
            if (false == ODataValidation.IsValidNamespaceName(namespaceName))
            {
                // 512 is passed only as text for the error message.
                return Result.Failure(ProblemDescriptions.CE6526__NAMESPACE_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_DIGITS_OR_DOTS_WITH_MAXIMUM_LENGTH(512.ToString()));
            }

            return Result.Success();
        }

        public static Result ValidatePath(string path)
        {
            if(false == RestValidation.IsValidUriPath(path, false, true))
            {
                return Result.Failure(ProblemDescriptions.CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING);
            }

            return Result.Success();
        }

        public bool PathOverlaps(IPublishedODataServiceBase target)
        {
            // Returns false when this path does not contain the target path at all.
            if(false == this.Path.Contains(target.Path))
            {
                return false;
            }

            if(this.Path == target.Path)
            {
                return true;
            }

            // Strips the target path and the slash after it. For example, "api/v1/orders" against
            // a target "api/v1" leaves "orders". An empty remainder counts as an overlap.
            string invalidResourcePath = this.Path.Replace(target.Path, "").TrimStart('/');
            if(string.IsNullOrEmpty(invalidResourcePath))
            {
                return true;
            }

            // Only the first remaining segment is compared. In the example above, the result is
            // true only when the target has a resource whose path is "orders".
            invalidResourcePath = invalidResourcePath.Split('/').First();
            return target.Resources.Any(x => x.Path == invalidResourcePath);
        }

        /// <summary>
        /// Virtual so subclasses can report more usages. The base reports the authentication
        /// microflow reference even when it is null.
        /// </summary>
        public virtual void CollectUsages(AddUsageCallback usages)
        {
            usages(this, AuthenticationMicroflowId, "Authentication microflow");
        }

        private IList<RestAuthenticationType> GetAuthenticationTypesRuntime()
        {
            return authenticationTypes.ToRuntime(this.GetProject().Security);
        }
    }
}
