/*
 * Models an action that rolls back the object held in a named variable, with an option to refresh
 * in the client that is also reported as its client side effect. Check requires a name, then
 * resolves the variable in scope and uses GetVariableProblem to require an object type whose
 * entity permits rollback. Inside a nanoflow, OnPostInsert turns the refresh on.
 * ComputeApplicableEventHandlers returns the rollback event handlers of the entity that the
 * variable's type points to.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UIName("Rollback")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    [ModelClass("Microflows", "RollbackAction", SdkName = "Microflows$RollbackAction")]
    public sealed class RollbackAction : MicroflowAction, IUseVariable, IRefreshInClient
    {
        public const string DEFAULT_ROLLBACK_VARIABLE_NAME = "";
        public const bool DEFAULT_REFRESH_IN_CLIENT = false;

        private readonly UndoAware<string> _rollbackVariableName;
        private readonly UndoAware<bool> _refreshInClient;
        
        public RollbackAction(ActionActivity container) : base(container)
        {
            _rollbackVariableName = new UndoAware<string>(this, DEFAULT_ROLLBACK_VARIABLE_NAME);
            _refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT);
        }

        [ModelProperty("RollbackVariableName", RetentionType.DefaultValue, SdkName = "rollbackVariableName")]
        public string RollbackVariableName
        {
            get => _rollbackVariableName.Value;
            set => _rollbackVariableName.Value = value;
        }

        [ModelProperty("RefreshInClient", RetentionType.DefaultValue, SdkName = "refreshInClient")]
        public bool RefreshInClient
        {
            get => _refreshInClient.Value;
            set => _refreshInClient.Value = value;
        }

        /// <summary>
        /// The client side effect follows the refresh option: no refresh means no reported client
        /// effect.
        /// </summary>
        public override bool HasClientSideEffect => RefreshInClient;

        public override LocalizableString GetCaption()
        {
            if (string.IsNullOrEmpty(RollbackVariableName))
                return base.GetCaption();

            return Localizations.I18nWithContext("Rollback {0}", LocalizationContext, RollbackVariableName);
        }

        public Option<ProblemDescription> GetVariableProblem(Variable rollbackVariable)
        {
            // The variable must be non-null, because its DataType is read immediately.
            var isObject = rollbackVariable.DataType.IsObject;
            if(!isObject)
            {
                return ProblemDescriptions.CE0856__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT(rollbackVariable.Name, rollbackVariable.DataType.ToString());
            }
            // A missing entity id, or one that does not resolve, counts as success. Only a
            // resolved entity whose capabilities fail to allow rollback produces CE0857, and that
            // entity's error message is included.
            var canRollback = rollbackVariable.DataType.EntityId?.Resolve(this)?.Capabilities.CanRollback ?? Result.Success();

            if (canRollback.Failed)
            {
                return ProblemDescriptions.CE0857__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_WHICH_CANNOT_BE_ROLLED_BACKCANROLLBACKERRORMESSAGE(rollbackVariable.Name, rollbackVariable.DataType.ToString(), canRollback.ErrorMessage);
            }
            return Option.None;
        }

        public override void Check(IProblems problems)
        {
            // An empty name reports only the required-object error, without a lookup.
            if (RollbackVariableName == DEFAULT_ROLLBACK_VARIABLE_NAME)
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
            else
            {
                Variable rollbackVariable = Container.FindScopeVariable(RollbackVariableName);
                // An error is added only when GetVariableProblem returns a problem.
                problems.AddErrorIfHasValue(GetVariableProblem(rollbackVariable)).At(this);
            }
        }

        public override void OnPostInsert()
        {
            base.OnPostInsert();

            // Nanoflows default to refreshing in the client; other documents keep the false
            // default.
            if (GetDocument() is Nanoflow)
                RefreshInClient = true;
        }

        public void RenameVariable(string oldName, string newName)
        {
            if (RollbackVariableName == oldName) RollbackVariableName = newName;
        }

        public IList<string> GetUsedVariables()
        {
            // The list holds at most one entry: the rollback variable's name, when it is set.
            var usedVariables = new List<string>();

            if (RollbackVariableName != DEFAULT_ROLLBACK_VARIABLE_NAME)
                usedVariables.Add(RollbackVariableName);

            return usedVariables;
        }

        protected override IEnumerable<EventHandler> ComputeApplicableEventHandlers()
        {
            // Only rollback event handlers are requested, for the entity found from the named
            // variable's type.
            return MicroflowActionUtil.ComputeApplicableEventHandlers(
                new[] { EventType.RollBack },
                MicroflowActionUtil.FindEntityOfVariableType(this, RollbackVariableName));
        }

        public override string GetHelpPageName()
        {
            return "rollback-object";
        }
    }
}
