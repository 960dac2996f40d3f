/*
 * Holds the HTTP settings of a call-web-service action: whether the endpoint location is
 * overridden and with what expression, optional authentication user name and password expressions,
 * and a list of custom header entries. Each scalar setting lives in an undo-aware field and is
 * changed through UndoManager.PropDo. The class resolves the effective location, renames
 * variables, reports usages, post-processes loaded expressions and validates. Each of these skips
 * null expressions and hands header entries their own share of the work.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.MicroFlows
{
    [ModelClass("Microflows", "HttpConfiguration")]
    public class HttpConfiguration : DocumentObject<CallWebServiceAction>, IPostprocess, IHasUsages
    {
        /// <summary>
        /// Each backing store is created with this object as owner. Starting values are false or
        /// null, so a fresh configuration uses the operation's own location and no authentication.
        /// </summary>
        private readonly UndoAware<bool> _overrideLocation;
        private readonly UndoAware<MicroFlowExpression> _customLocation;
        private readonly UndoAware<bool> _useHttpAuthentication;
        private readonly UndoAware<MicroFlowExpression> _httpAuthenticationUserName;
        private readonly UndoAware<MicroFlowExpression> _httpAuthenticationPassword;
        /// <summary>
        /// HeaderEntries exposes the list directly, so callers change it in place; the form part
        /// wraps its adds and removes in UndoManager.Do.
        /// </summary>
        private readonly UndoAwareList<HttpHeaderEntry> headerEntries;

        public HttpConfiguration(CallWebServiceAction container) : base(container)
        {
            _overrideLocation = new UndoAware<bool>(this, false);
            _customLocation = new UndoAware<MicroFlowExpression>(this, null);
            _useHttpAuthentication = new UndoAware<bool>(this, false);
            _httpAuthenticationUserName = new UndoAware<MicroFlowExpression>(this, null);
            _httpAuthenticationPassword = new UndoAware<MicroFlowExpression>(this, null);
            headerEntries = new UndoAwareList<HttpHeaderEntry>(this);
        }

        [ModelProperty("HttpHeaderEntries", RetentionType.RequiresHandling, Mergeable = true)]
        public IList<HttpHeaderEntry> HeaderEntries
        {
            get { return headerEntries; }
        }

        [ModelProperty("OverrideLocation", RetentionType.Ignore)]
        public bool OverrideLocation
        {
            get { return _overrideLocation.Value; }
            // Every setter here runs the assignment inside UndoManager.PropDo with a short label,
            // the same pattern the other settings use.
            set { UndoManager.PropDo(this, "override location", () => _overrideLocation.Value = value); }
        }

        [ModelProperty("CustomLocation", RetentionType.Ignore)]
        public MicroFlowExpression CustomLocation
        {
            get { return _customLocation.Value; }
            set { UndoManager.PropDo(this, "location", () => _customLocation.Value = value); }
        }

        [ModelProperty("UseHttpAuthentication", RetentionType.RequiresHandling)]
        public bool UseAuthentication
        {
            get { return _useHttpAuthentication.Value; }
            set { UndoManager.PropDo(this, "use HTTP authentication", () => _useHttpAuthentication.Value = value); }
        }

        [ModelProperty("HttpAuthenticationUserName", RetentionType.RequiresHandling)]
        public MicroFlowExpression HttpAuthenticationUserName
        {
            get { return _httpAuthenticationUserName.Value; }
            set { UndoManager.PropDo(this, "HTTP authentication user name", () => _httpAuthenticationUserName.Value = value); }
        }

        [ModelProperty("HttpAuthenticationPassword", RetentionType.RequiresHandling)]
        public MicroFlowExpression AuthenticationPassword
        {
            get { return _httpAuthenticationPassword.Value; }
            set { UndoManager.PropDo(this, "HTTP authentication password", () => _httpAuthenticationPassword.Value = value); }
        }

        /// <summary>
        /// Concatenates the variables referred to by the location, user name, password and every
        /// header value. Nothing is deduplicated, so a variable used in two expressions appears
        /// twice.
        /// </summary>
        public IEnumerable<string> UsedVariables
        {
            get
            {
                List<string> variables = new List<string>();
                if (CustomLocation != null)
                    variables.AddRange(CustomLocation.GetReferredVariables());
                if (HttpAuthenticationUserName != null)
                    variables.AddRange(HttpAuthenticationUserName.GetReferredVariables());
                if (AuthenticationPassword != null)
                    variables.AddRange(AuthenticationPassword.GetReferredVariables());
                foreach (HttpHeaderEntry entry in HeaderEntries)
                    variables.AddRange(entry.GetReferredVariables());
                return variables;
            }
        }

        public MicroFlowExpression GetLocation(OperationInfo operation)
        {
            if (OverrideLocation)
                return CustomLocation;
            if (operation == null)
                return null;
            if (operation.Container.LocationConstantId != null)
                return MicroFlowExpression.FromString("@" + operation.Container.LocationConstantId);
            return MicroFlowExpression.FromString("'" + operation.Container.Location.Replace("'", "''") + "'");
        }

        /// <summary>
        /// Renamed expressions are assigned back through the property setters, so each change to
        /// location or credentials is recorded by PropDo. Header entries rename their own value.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            foreach (HttpHeaderEntry entry in HeaderEntries)
                entry.RenameVariable(oldName, newName);
            if (CustomLocation != null)
                CustomLocation = CustomLocation.RenameVariable(oldName, newName);
            if (HttpAuthenticationUserName != null)
                HttpAuthenticationUserName = HttpAuthenticationUserName.RenameVariable(oldName, newName);
            if (AuthenticationPassword != null)
                AuthenticationPassword = AuthenticationPassword.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Reports usages of the three expressions with this object as the user and an empty path;
        /// header entries implement IHasUsages themselves.
        /// </summary>
        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            if (CustomLocation != null)
                CustomLocation.CollectUsages(this, usages, "");
            if (HttpAuthenticationUserName != null)
                HttpAuthenticationUserName.CollectUsages(this, usages, "");
            if (AuthenticationPassword != null)
                AuthenticationPassword.CollectUsages(this, usages, "");
        }

        /// <summary>
        /// Resolves each stored expression against the owning action's expression context, fetching
        /// that context once per expression.
        /// </summary>
        public void Postprocess()
        {
            if (CustomLocation != null)
                CustomLocation.PostProcess(GetMicroFlowExpressionContext());
            if (HttpAuthenticationUserName != null)
                HttpAuthenticationUserName.PostProcess(GetMicroFlowExpressionContext());
            if (AuthenticationPassword != null)
                AuthenticationPassword.PostProcess(GetMicroFlowExpressionContext());
        }

        private MicroFlowExpressionContext GetMicroFlowExpressionContext()
        {
            return Container.GetMicroFlowExpressionContext();
        }

        /// <summary>
        /// Validation runs in this order: each header entry, then duplicate keys, then location,
        /// then authentication. Duplicates are grouped by Key, so two entries keyed Accept raise
        /// one error that points at this configuration and at both entries.
        /// </summary>
        public void Check(Problems problems)
        {
            foreach (HttpHeaderEntry entry in HeaderEntries)
                entry.Check(problems);

            var duplicateEntries = HeaderEntries.DuplicatesAsDictionary(e => e.Key);
            foreach (var kvp in duplicateEntries)
                problems.AddError("Duplicate header entries found for key {0}.", kvp.Key).At(this).AtMany(kvp.Value);

            // A missing custom location is an error only while override is on. Credentials are
            // required and checked only while authentication is on, so leftover values are
            // otherwise ignored here.
            if (OverrideLocation && CustomLocation == null)
                problems.AddError("Location not specified.").At(this);
            if (UseAuthentication)
            {
                if (HttpAuthenticationUserName == null)
                    problems.AddError("HTTP authentication user name not specified.").At(this);
                else
                    HttpAuthenticationUserName.Check(Container, problems, "");
                if (AuthenticationPassword == null)
                    problems.AddError("HTTP authentication password not specified.").At(this);
                else
                    AuthenticationPassword.Check(Container, problems, "");
            }
        }
    }
}
