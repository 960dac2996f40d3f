/*
 * Implements the shared state and checks of a published OData service document. Every setting
 * lives in an UndoAware or UndoAwareList wrapper bound to the document, so edits made through the
 * properties go through the undo mechanism; subclasses supply TokenUri and ExampleUri. Check runs
 * the base checks first, then validates the service name, namespace, authentication microflow and
 * path in that order, adding errors to the problem list. The static validators can also be called
 * on their own. PathOverlaps compares paths with another service, and CollectUsages reports the
 * authentication microflow reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "PublishedRestServiceBaseImpl")]
    public abstract class PublishedOdataServiceBase : NamedDocument, IPublishedOdataServiceBase
    {
        protected const string applicationRootUrlToken = @"{applicationRootUrl}";
        private const string DEFAULT_VERSION = "1.0.0";

        /// <summary>
        /// Defaults for a new service: namespace DefaultNamespace, path equal to the name plus /v1,
        /// service name equal to the document name, and version 1.0.0. Associations are published,
        /// illegal characters are not replaced, summary and description are empty, and there is no
        /// authentication microflow. These values go straight into the wrappers and bypass the Path
        /// setter's trimming, so an empty name starts with path /v1.
        /// </summary>
        protected PublishedOdataServiceBase(IFolder container, string name) : base(container, name)
        {
            _namespaceName = new UndoAware<string>(this, "DefaultNamespace");
            _path = new UndoAware<string>(this, name + "/v1");
            _serviceName = new UndoAware<string>(this, name);
            _resources = new UndoAwareList<PublishedOdataResource>(this);
            _publishAssociations = new UndoAware<bool>(this, true);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _authenticationMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            authenticationTypes = new UndoAwareList<RestAuthenticationType>(this, RestAuthenticationType.None);
            _summary = new UndoAware<string>(this, "");
            _description = new UndoAware<string>(this, "");
            _replaceIllegalChars = new UndoAware<bool>(this, false);
        }

        /// <summary>
        /// Delegates with an empty name, so the service name starts as empty text, which Check
        /// reports as an error, and the path starts as /v1.
        /// </summary>
        [UsedImplicitly]
        protected PublishedOdataServiceBase(IFolder container) : this(container, "")
        {
        }

        public abstract string TokenUri { get; }
        public abstract string ExampleUri { get; }

        private readonly UndoAware<string> _namespaceName;
        public string NamespaceName
        {
            get => _namespaceName.Value;
            set => _namespaceName.Value = value;
        }

        private readonly UndoAware<string> _path;
        public string Path
        {
            get => _path.Value;
            // Leading and trailing slashes are removed before storing, so /api/v1/ becomes api/v1;
            // a null value throws NullReferenceException.
            set => _path.Value = value.TrimStart('/').TrimEnd('/');
        }

        private readonly UndoAware<string> _serviceName;
        public string ServiceName
        {
            get => _serviceName.Value;
            set => _serviceName.Value = value;
        }

        private readonly UndoAwareList<PublishedOdataResource> _resources;
        public IList<PublishedOdataResource> Resources => _resources;

        private readonly UndoAware<MicroflowIdentifier> _authenticationMicroflowId;
        public MicroflowIdentifier AuthenticationMicroflowId
        {
            get => _authenticationMicroflowId.Value;
            set => _authenticationMicroflowId.Value = value;
        }

        public IMicroflow AuthenticationMicroflow => AuthenticationMicroflowId.Resolve(this);

        private readonly UndoAwareList<RestAuthenticationType> authenticationTypes;

        public IList<RestAuthenticationType> AuthenticationTypes => authenticationTypes;

        /// <summary>
        /// Computed from the stored authentication types and the project's security settings on
        /// every read, not stored separately.
        /// </summary>
        [ModelProperty("AuthenticationTypesRuntime", RetentionType.Duplicate)]
        private IList<RestAuthenticationType> AuthenticationTypesRuntime => GetAuthenticationTypesRuntime();

        private readonly UndoAware<bool> _publishAssociations;
        [ModelProperty("PublishAssociations", RetentionType.Default, Optional = true)]
        public bool PublishAssociations
        {
            get => _publishAssociations.Value;
            set => _publishAssociations.Value = value;
        }

        private readonly UndoAware<string> _version;
        public string Version
        {
            get => _version.Value;
            set => _version.Value = value;
        }

        private readonly UndoAware<string> _summary;
        public string Summary
        {
            get => _summary.Value;
            set => _summary.Value = value;
        }

        private readonly UndoAware<string> _description;
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        private readonly UndoAware<bool> _replaceIllegalChars;
        [ModelProperty("ReplaceIllegalChars", RetentionType.Default)]
        public bool ReplaceIllegalChars
        {
            get => _replaceIllegalChars.Value;
            set => _replaceIllegalChars.Value = value;
        }

        public override bool UsedImplicitly => true;

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            var serviceName = ValidateServiceName(ServiceName);
            // Each failed validation adds one error located at this document; later checks still
            // run after an earlier one fails.
            problems.AddErrorIfFailed(serviceName).At(this);

            var namespaceName = ValidateNamespaceName(NamespaceName);
            problems.AddErrorIfFailed(namespaceName).At(this);

            CheckWithMicroflow(problems);
            problems.AddErrorIfFailed(ValidatePath(Path)).At(this);
        }

        private void CheckWithMicroflow(IProblems problems)
        {
            // With security level CheckNothing, only a set authentication microflow is reported,
            // and the remaining microflow checks are skipped.
            if (GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                if (AuthenticationMicroflowId != null)
                {
                    problems.AddError(ProblemDescriptions.CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED).At(this);
                }

                return;
            }

            if (authenticationTypes.Contains(RestAuthenticationType.Microflow))
            {
                var microflow = AuthenticationMicroflow;
                // A missing microflow ends the check here, since the return type and parameter
                // checks need a resolved microflow.
                if (microflow == null)
                {
                    problems.AddError(ProblemDescriptions.CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION)
                    		.AtProperty(this, "Microflow");
                    return;
                }

                if (!microflow.ReturnType.CanBeUsedAs(microflow, SystemModuleDataTypes.UserType))
                {
                    problems.AddError(ProblemDescriptions.CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(microflow.Name)).At(this);
                }

                // Fails when any parameter has a type other than the system HTTP request or
                // response; this error and the return type error can both be reported.
                if (microflow.GetParameters().Where(arg => arg.Type != SystemModuleDataTypes.HttpResponseType && arg.Type != SystemModuleDataTypes.HttpRequestType).ToList().Any())
                {
                    problems.AddError(ProblemDescriptions.CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM).At(this);
                }
            }
        }

        public static Result ValidateServiceName(string serviceName)
        {
            if (String.IsNullOrEmpty(serviceName))
            {
                return Result.Failure(ProblemDescriptions.CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY);
            }

            return Result.Success();
        }

        public static Result ValidateNamespaceName(string namespaceName)
        {
            if (!ODataValidation.IsValidNamespaceName(namespaceName))
            {
                // The maximum length 512 is passed as text to fill the message.
                return Result.Failure(ProblemDescriptions.CE6526__NAMESPACE_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_DIGITS_OR_DOTS_WITH_MAXIMUM_LENGTH(512.ToString()));
            }

            return Result.Success();
        }

        public static Result ValidatePath(string path)
        {
            if (!RestValidation.IsValidUriPath(path, false, true)) {
                return Result.Failure(ProblemDescriptions.CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING);
            }
            return Result.Success();
        }

        public bool PathOverlaps(IPublishedOdataServiceBase target)
        {
            // Contains is a substring test, so the target path may appear anywhere in this path,
            // not only at its start.
            if (!Path.Contains(target.Path))
            {
                return false;
            }

            if (Path == target.Path)
            {
                return true;
            }

            // Example: with this path orders/v1/Items and target path orders/v1, removal and
            // trimming leave Items. Its first segment, Items, is then looked up among the target's
            // resource paths, and a match means the paths collide.
            var invalidResourcePath = Path.Replace(target.Path, "").TrimStart('/');

            if (String.IsNullOrEmpty(invalidResourcePath))
            {
                return true;
            }

            var invalidResource = invalidResourcePath.Split('/').First();

            return target.Resources.Any(x => x.Path == invalidResource);
        }

        public virtual void CollectUsages(AddUsageCallback usages)
        {
            // Reports the authentication microflow identifier, null or not, under a fixed label;
            // overriding classes can add their own usages.
            usages(this, AuthenticationMicroflowId, "Authentication microflow");
        }

        private IList<RestAuthenticationType> GetAuthenticationTypesRuntime()
        {
            // Converts the stored types using the project's security settings, so the result
            // reflects project security at the time of each read.
            return authenticationTypes.ToRuntime(GetProject().Security);
        }
    }
}
