/*
 * Defines the microflow action that deletes an object through an entity that allows external
 * deletion, keeping its variable name and refresh-in-client flag in undo-aware fields. Check
 * validates the name and then delegates to GetVariableProblem. That method tests entity
 * resolution, the delete-external capability and the variable kind in that order, and returns the
 * first failure. The remaining members keep the variable name in sync with renames and report it
 * for usage and scope analysis.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Delete external object")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "DeleteExternalObject", SdkName = "Microflows$DeleteExternalObject", IndependentProperties = true)]
    public sealed class DeleteExternalObject //DeleteExternalObject
        : MicroflowAction, IUseVariable, IRemovesFromScope, IAssignsVariableName, IRefreshInClient
    {
        public const string DEFAULT_DELETE_VARIABLE_NAME = "";
        public static LocalizableString CAPTION = LocalizableDescription.Type(typeof(DeleteExternalObject));
        public const bool DEFAULT_REFRESH_IN_CLIENT = false;

        public DeleteExternalObject(ActionActivity container)
            : base(container)
        {
            _variableName = new UndoAware<string>(this, DEFAULT_DELETE_VARIABLE_NAME, false);
            _refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT, false);
        }

        public override void Check(IProblems problems)
        {
            // Base checks run first, so their problems are reported even when no variable name is
            // set.
            base.Check(problems);

            if (string.IsNullOrEmpty(VariableName))
            {
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED)
                    .At(this);
                // Returning here skips the variable lookup when there is no name to look up.
                return;
            }

            var variableToBeSent = this.FindVariable(VariableName);
            // The problem returned by GetVariableProblem, if any, is attached to this action.
            problems
                .AddErrorIfHasValue(GetVariableProblem(variableToBeSent))
                .At(this);
        }

        /// <summary>
        /// The order matters. An unresolved entity is reported before the capability, and a list
        /// variable whose entity allows external deletion still fails on the final kind check with
        /// CE0029.
        /// </summary>
        public Option<ProblemDescription> GetVariableProblem(Variable variableToBeSent)
        {
            var entity = variableToBeSent.DataType.EntityId.Resolve(this);
            if (entity == null)
                return ProblemDescriptions.CE9434__ODATA_ENTITY_REQUIRED;

            var capability = entity.Capabilities.CanUseDeleteExternalAction;            

            // The capability's own error message goes into the problem text, so the user sees why
            // the entity refuses deletion.
            if (capability.Failed)
                return ProblemDescriptions.CE9435__VARIABLE_CANNOT_BE_USED_HERE(variableToBeSent.Name, capability.ErrorMessage);

            if (variableToBeSent.DataType.Kind != DataTypeKind.Object)
                return ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED;

            return Option.None;
        }

        public override string GetCaption()
        {
            if (string.IsNullOrEmpty(VariableName)) return Localizations.I18nWithContext("Delete", "Microflow activity");
            return Localizations.I18nWithContext("Delete '{0}'", "Microflow activity", VariableName);
        }

        /// <summary>
        /// Client-side effects follow RefreshInClient, so with the default false the action reports
        /// none.
        /// </summary>
        public override bool HasClientSideEffect
        {
            get { return RefreshInClient; }
        }

        /// <summary>
        /// A rename applies only when the stored name matches oldName exactly.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            if (VariableName == oldName)
            {
                VariableName = newName;
            }
        }

        /// <summary>
        /// An unset name yields an empty list, so usage analysis sees no variable.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            if (!string.IsNullOrEmpty(VariableName))
            {
                return ObjectUtil.Singleton(VariableName);
            }
            return new List<string>();
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, GetVariableType(VariableName).EntityId);
        }

        /// <summary>
        /// The stored property is named DeleteVariableName, matching the Delete activity's
        /// property, while code uses VariableName.
        /// </summary>
        [ModelProperty("DeleteVariableName", RetentionType.Normal, SdkName = "deleteVariableName")]
        public string VariableName
        {
            get { return _variableName.Value; }
            set { _variableName.Value = value; }
        }

        [ModelProperty("RefreshInClient", RetentionType.Normal, SdkName = "refreshInClient")]
        public bool RefreshInClient
        {
            get { return _refreshInClient.Value; }
            set { _refreshInClient.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "delete-external-object";
        }

        private readonly UndoAware<string> _variableName;
        private readonly UndoAware<bool> _refreshInClient;
    }
}
