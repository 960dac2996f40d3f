/*
 * A microflow action that sends an object held in a named variable to its remote entity, with an
 * option to refresh it in the client. Validation needs a non-empty variable name whose variable is
 * an object of a remote entity that can be both sent and written. The variable name is also used
 * for the caption, for renames and for the list of used variables.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UIName("Send external object")]
    [ModelClass("Microflows", "SendExternalObject", SdkName = "Microflows$SendExternalObject", IndependentProperties = true)]
    [AllowedFlows(AllowedIn.Microflows)]
    public sealed class SendExternalObject : MicroflowAction, IUseVariable, IStorageObject, IAssignsVariableName, IRefreshInClient
    {
        public const string DEFAULT_VARIABLE_NAME_TO_BE_SENT = "";
        public const bool DEFAULT_REFRESH_IN_CLIENT = false;

        private readonly UndoAware<string> _variableName;
        private readonly UndoAware<bool> _refreshInClient;

        /// <summary>
        /// Looks up the variable by the stored name, in the scope of this action.
        /// </summary>
        Variable GetVariable() => this.FindVariable(this.VariableName);

        public override void Check(IProblems problems) {
            base.Check(problems);

            // An empty name is reported as a missing object; the variable is looked up only when a
            // name is present.
            if (string.IsNullOrEmpty(this.VariableName)) {
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
            }
            else {
                var variable = this.GetVariable();
                problems.AddErrorIfHasValue(this.GetVariableProblem(variable)).At(this);
            }
        }

        /// <summary>
        /// The checks run in order, and only the first failure is returned. First, the variable's
        /// entity must resolve and be remote. Next, the entity must be both sendable and writable;
        /// the two results are combined, and on failure the combined error message is reported.
        /// Last, the variable must hold a single object. So a list of a sendable remote entity
        /// passes the first two checks and fails only on kind.
        /// </summary>
        public Option<ProblemDescription> GetVariableProblem(Variable variable) {
            var entity = variable.DataType.EntityId.Resolve(this);
            if (entity == null || !entity.IsRemote) return ProblemDescriptions.CE9434__ODATA_ENTITY_REQUIRED;
            var sendable = entity.Capabilities.CanBeSent;
            var writable = entity.Capabilities.CanWrite;
            var combinedResult = sendable.And(writable);
            if (combinedResult.Failed) {
                return ProblemDescriptions.CE9435__VARIABLE_CANNOT_BE_USED_HERE(variable.Name, combinedResult.ErrorMessage);
            }

            if (variable.DataType.Kind != DataTypeKind.Object) {
                return ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED;
            }
      
            return Option.None;
        }

        /// <summary>
        /// The type-level caption, shared with the action provider when the action type is
        /// registered.
        /// </summary>
        public static LocalizableString CAPTION = LocalizableDescription.Type(typeof (SendExternalObject));

        /// <summary>
        /// Names the variable in the caption once one is set.
        /// </summary>
        public override string GetCaption() {
            return string.IsNullOrEmpty(this.VariableName)
                ? Localizations.I18nWithContext("Send", "Microflow activity")
                : Localizations.I18nWithContext("Send '{0}'", "Microflow activity", this.VariableName);
        }

        /// <summary>
        /// Only actions that refresh in the client report a client-side effect.
        /// </summary>
        public override bool HasClientSideEffect => this.RefreshInClient;

        /// <summary>
        /// Only an exact match of the old name is renamed; other names are left as they are.
        /// </summary>
        public void RenameVariable(string oldName, string newName) {
            if (this.VariableName == oldName) {
                this.VariableName = newName;
            }
        }

        /// <summary>
        /// An unset name contributes no variables, not an empty-string entry.
        /// </summary>
        public IList<string> GetUsedVariables() {
            return string.IsNullOrEmpty(this.VariableName) ? new List<string>() : ObjectUtil.Singleton(this.VariableName);
        }

        public void CollectUsages(AddUsageCallback addUsage) {
            // Records the entity type of the sent variable as a usage.
            addUsage.Invoke(this, this.GetVariableType(this.VariableName).EntityId, "", null, null, true, true);
        }

        /// <summary>
        /// Do not use, for ModelSDK only
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SendExternalObject(ActionActivity container) : base(container)
        {
            // SDK-only defaults: no variable and no client refresh.
            this._variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME_TO_BE_SENT);
            this._refreshInClient = new UndoAware<bool>(this, false);
        }

        [ModelProperty("VariableNameToBeSent", RetentionType.StoreAndCopy, SdkName = "variableNameToBeSent")]
        public string VariableName
        {
            get
            {
                return this._variableName.Value;
            }
            set
            {
                this._variableName.Value = value;
            }
        }

        [ModelProperty("RefreshInClient", RetentionType.StoreAndCopy, SdkName = "refreshInClient")]
        public bool RefreshInClient
        {
            get
            {
                return this._refreshInClient.Value;
            }
            set
            {
                this._refreshInClient.Value = value;
            }
        }

        public override string GetHelpPageName() {
            return "send-external-object";
        }
    }
}
