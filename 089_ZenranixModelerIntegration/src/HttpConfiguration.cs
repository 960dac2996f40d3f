/*
 * Models the HTTP settings of a microflow action and validates them. These settings are the
 * location override as an expression or string template, authentication user name and password,
 * header entries, method and client certificate. Each value lives in an UndoAware or UndoAwareList
 * field owned by this object and is exposed through a ModelProperty. Expressions are evaluated in
 * a String context built from the scope variables of the containing MicroflowAction. Check,
 * RenameVariable, Postprocess and the usage collectors each walk the same set of expressions. A
 * property added here must be added to each of these walks that should see it.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "HttpConfiguration", SdkName = "Microflows$HttpConfiguration")]
    public sealed class HttpConfiguration : DocumentObject<IDocumentObject>, IPostprocess, ITemplateContainer, IHasHttpHeaderEntries, IHttpHeaderEntryContainer, IHasUsages
    {
        /// <summary>
        /// Initial values passed to the UndoAware fields by the constructor.
        /// </summary>
        public const bool DEFAULT_OVERRIDE_LOCATION = false;
        public const bool DEFAULT_USE_AUTHENTICATION = false;
        public const HttpMethod DEFAULT_NEW_HTTP_METHOD = HttpMethod.Post;

        private readonly UndoAware<bool> _overrideLocation;
        private readonly UndoAware<MicroflowExpression> _customLocation;
        private readonly UndoAware<StringTemplate> _customLocationTemplate;
        private readonly UndoAware<bool> _useAuthentication;
        private readonly UndoAware<MicroflowExpression> _httpAuthenticationUserName;
        private readonly UndoAware<MicroflowExpression> _authenticationPassword;
        private readonly UndoAwareList<HttpHeaderEntry> headerEntries;
        private readonly UndoAware<HttpMethod> _newHttpMethod;
        private readonly UndoAware<MicroflowExpression> _clientCertificate;

        /// <summary>
        /// Builds a new context on every read, scoped to ScopeVariables and expecting String;
        /// Postprocess reads it once per expression.
        /// </summary>
        public MicroflowExpressionContext Context => new MicroflowExpressionContext(this, ScopeVariables, DataType.String);

        /// <summary>
        /// Appends to result without clearing it; null parts are skipped, and a name used in
        /// several parts is appended once per part.
        /// </summary>
        public void CollectVariableUsages(List<string> result)
        {
            if (CustomLocation != null)
            {
                result.AddRange(CustomLocation.GetReferredVariables());
            }

            if (CustomLocationTemplate != null)
            {
                result.AddRange(CustomLocationTemplate.GetUsedVariables());
            }

            if (HttpAuthenticationUserName != null)
            {
                result.AddRange(HttpAuthenticationUserName.GetReferredVariables());
            }

            if (AuthenticationPassword != null)
            {
                result.AddRange(AuthenticationPassword.GetReferredVariables());
            }

            foreach (HttpHeaderEntry headerEntry in HeaderEntries)
            {
                result.AddRange(headerEntry.GetReferredVariables());
            }

            if (ClientCertificate != null)
            {
                result.AddRange(ClientCertificate.GetReferredVariables());
            }
        }

        /// <summary>
        /// Picks the location expression in a fixed order: the custom expression when
        /// OverrideLocation is on, even if it is null; otherwise null without an operation;
        /// otherwise the container's location constant; otherwise the literal location.
        /// </summary>
        public MicroflowExpression GetLocation(IOperationInfo operation)
        {
            if (OverrideLocation)
            {
                return CustomLocation;
            }

            if (operation == null)
            {
                return null;
            }

            // The resulting expression text is "@" followed by the constant id.
            if (operation.Container.LocationConstantId != null)
            {
                return MicroflowExpression.FromString("@" + operation.Container.LocationConstantId);
            }

            // Single quotes are doubled before wrapping, so a location of it's becomes the literal
            // 'it''s'.
            var location = "'" + operation.Container.Location.Replace("'", "''") + "'";

            return MicroflowExpression.FromString(location);
        }

        /// <summary>
        /// Expressions are replaced by the value their RenameVariable returns, while the template
        /// and header entries are updated through their own methods without reassignment.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            foreach (var he in HeaderEntries)
            {
                he.RenameVariable(oldName, newName);
            }

            CustomLocation = CustomLocation?.RenameVariable(oldName, newName);
            CustomLocationTemplate?.RenameVariable(oldName, newName);
            HttpAuthenticationUserName = HttpAuthenticationUserName?.RenameVariable(oldName, newName);
            AuthenticationPassword = AuthenticationPassword?.RenameVariable(oldName, newName);
            ClientCertificate = ClientCertificate?.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Each non-null expression gets its own freshly built Context.
        /// </summary>
        public void Postprocess()
        {
            CustomLocation?.PostProcess(Context);
            HttpAuthenticationUserName?.PostProcess(Context);
            AuthenticationPassword?.PostProcess(Context);
            ClientCertificate?.PostProcess(Context);
        }

        /// <summary>
        /// Adds errors to problems; customLocationPropertyName labels the custom location in
        /// messages, with its first letter upper-cased for CE5111.
        /// </summary>
        public void Check(IProblems problems, string customLocationPropertyName)
        {
            foreach (var he in HeaderEntries)
            {
                he.Check(problems);
            }

            // With the override on, a custom expression takes priority and is checked. Otherwise a
            // template with empty text gets CE5111. A non-empty template is checked, and having
            // neither also gets CE5111.
            if (OverrideLocation)
            {
                if (CustomLocation != null)
                {
                    CustomLocation.Check(this, problems, customLocationPropertyName);
                }
                else if (CustomLocationTemplate != null && string.IsNullOrEmpty(CustomLocationTemplate.Text))
                {
                    problems.AddError(ProblemDescriptions.CE5111__CUSTOM_LOCATION_NOT_SPECIFIED(customLocationPropertyName.UpperCaseFirst())).At(this);
                }
                else if (CustomLocationTemplate != null)
                {
                    CustomLocationTemplate.Check(problems);
                }
                else
                {
                    problems.AddError(ProblemDescriptions.CE5111__CUSTOM_LOCATION_NOT_SPECIFIED(customLocationPropertyName.UpperCaseFirst())).At(this);
                }
            }

            // A set client certificate must evaluate to String in this object's expression
            // context.
            if (ClientCertificate != null)
            {
                if (ClientCertificate?.GetExpressionType(CreateExpressionContext(DataType.String)) != DataType.String)
                {
                    problems.AddError(ProblemDescriptions.CE0364__EXPRESSION_FOR_CLIENT_CERTIFICATE_SHOULD_BE_STRING).At(this);
                }
            }

            // Authentication fields count only when UseAuthentication is on. The user name and
            // password are reported separately, so missing both gives two errors.
            if (!UseAuthentication)
            {
                return;
            }

            if (HttpAuthenticationUserName == null)
            {
                problems.AddError(ProblemDescriptions.CE0235__HTTP_AUTHENTICATION_USER_NAME_NOT_SPECIFIED).At(this);
            }
            else
            {
                // Checked against Container rather than this, unlike CustomLocation and the client
                // certificate.
                HttpAuthenticationUserName.Check(Container, problems, "HTTP authentication user name");
            }

            if (AuthenticationPassword == null)
            {
                problems.AddError(ProblemDescriptions.CE0236__HTTP_AUTHENTICATION_PASSWORD_NOT_SPECIFIED).At(this);
            }
            else
            {
                AuthenticationPassword.Check(Container, problems, "HTTP authentication password");
            }
        }

        /// <summary>
        /// Falls back to a new empty list when the container is not a MicroflowAction.
        /// </summary>
        public IList<Variable> ScopeVariables => (Container as MicroflowAction)?.ScopeVariables ?? new List<Variable>();

        /// <summary>
        /// Returns the same kind of context as Context, whose expected type is String.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return Context;
        }

        /// <summary>
        /// Creates every wrapper with this object as owner and the defaults above; the expression
        /// fields start empty.
        /// </summary>
        public HttpConfiguration(IDocumentObject container)
            : base(container)
        {
            _overrideLocation = new UndoAware<bool>(this, DEFAULT_OVERRIDE_LOCATION);
            _customLocation = new UndoAware<MicroflowExpression>(this);
            _customLocationTemplate = new UndoAware<StringTemplate>(this);
            _useAuthentication = new UndoAware<bool>(this, DEFAULT_USE_AUTHENTICATION);
            _httpAuthenticationUserName = new UndoAware<MicroflowExpression>(this);
            _authenticationPassword = new UndoAware<MicroflowExpression>(this);
            headerEntries = new UndoAwareList<HttpHeaderEntry>(this);
            _newHttpMethod = new UndoAware<HttpMethod>(this, DEFAULT_NEW_HTTP_METHOD);
            _clientCertificate = new UndoAware<MicroflowExpression>(this);
        }

        /// <summary>
        /// Kept with RetentionType.Model, while the other properties use Content.
        /// </summary>
        [ModelProperty("OverrideLocation", RetentionType.Model, SdkName = "overrideLocation")]
        public bool OverrideLocation
        {
            get
            {
                return _overrideLocation.Value;
            }

            set
            {
                _overrideLocation.Value = value;
            }
        }

        /// <summary>
        /// Optional; when set it takes priority over CustomLocationTemplate in Check.
        /// </summary>
        [ModelProperty("CustomLocation", RetentionType.Content, SdkName = "customLocation", Optional = true)]
        public MicroflowExpression CustomLocation
        {
            get
            {
                return _customLocation.Value;
            }

            set
            {
                _customLocation.Value = value;
            }
        }

        [ModelProperty("CustomLocationTemplate", RetentionType.Content, SdkName = "customLocationTemplate", Optional = true)]
        public StringTemplate CustomLocationTemplate
        {
            get
            {
                return _customLocationTemplate.Value;
            }

            set
            {
                _customLocationTemplate.Value = value;
                // Reparents a non-null template to this configuration; assigning null leaves the
                // previous template's Container as it was.
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("UseHttpAuthentication", RetentionType.Content, SdkName = "useAuthentication")]
        public bool UseAuthentication
        {
            get
            {
                return _useAuthentication.Value;
            }

            set
            {
                _useAuthentication.Value = value;
            }
        }

        [ModelProperty("HttpAuthenticationUserName", RetentionType.Content, SdkName = "httpAuthenticationUserName", Optional = true)]
        public MicroflowExpression HttpAuthenticationUserName
        {
            get
            {
                return _httpAuthenticationUserName.Value;
            }

            set
            {
                _httpAuthenticationUserName.Value = value;
            }
        }

        [ModelProperty("HttpAuthenticationPassword", RetentionType.Content, SdkName = "authenticationPassword", Optional = true)]
        public MicroflowExpression AuthenticationPassword
        {
            get
            {
                return _authenticationPassword.Value;
            }

            set
            {
                _authenticationPassword.Value = value;
            }
        }

        /// <summary>
        /// Returns the undo-aware list itself, so callers add and remove entries on it directly;
        /// marked Mergeable.
        /// </summary>
        [ModelProperty("HttpHeaderEntries", RetentionType.Content, SdkName = "headerEntries", Mergeable = true)]
        public IList<HttpHeaderEntry> HeaderEntries => headerEntries;

        /// <summary>
        /// Stored in the field and SDK name newHttpMethod, defaulting to Post.
        /// </summary>
        [ModelProperty("HttpMethod", RetentionType.Content, SdkName = "newHttpMethod")]
        public HttpMethod HttpMethod
        {
            get
            {
                return _newHttpMethod.Value;
            }

            set
            {
                _newHttpMethod.Value = value;
            }
        }

        [ModelProperty("ClientCertificate", RetentionType.Content, SdkName = "clientCertificate", Optional = true)]
        public MicroflowExpression ClientCertificate
        {
            get
            {
                return _clientCertificate.Value;
            }

            set
            {
                _clientCertificate.Value = value;
            }
        }

        /// <summary>
        /// Reports usages from the four expressions, each with its own label; the template and
        /// header entries are not visited by this method.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (CustomLocation != null)
            {
                CustomLocation.CollectUsages(addUsage, this, "Custom location");
            }

            if (HttpAuthenticationUserName != null)
            {
                HttpAuthenticationUserName.CollectUsages(addUsage, this, "Http authentication user name");
            }

            if (AuthenticationPassword != null)
            {
                AuthenticationPassword.CollectUsages(addUsage, this, "Authentication password");
            }

            if (ClientCertificate != null)
            {
                ClientCertificate.CollectUsages(addUsage, this, "Client certificate");
            }
        }

        /// <summary>
        /// Help page shared with the call web service action.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "call-web-service-action";
        }
    }
}
