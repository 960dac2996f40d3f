/*
 * Models the commit step of a flow: it holds the name of the variable to commit, whether commit
 * events run and whether the client is refreshed. Check requires a variable name, then, if a
 * variable is found, checks that it is an object or list whose entity allows committing.
 * WithEvents drives both the applicable event handlers and the ICommitAction mapping, while
 * RefreshInClient drives HasClientSideEffect. Inserting the action into a nanoflow sets both flags
 * to true.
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
    /// <summary>
    /// Corresponds to the commit action in microflows (Action activity).
    /// </summary>
    [ModelClass("Microflows", "CommitAction", SdkName = "Microflows$CommitAction")]
    [UINameAttribute("Commit object(s)")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    public sealed class CommitAction : MicroflowAction, IUseVariable, IHasUsages, ICommitAction, IRefreshInClient
    {
        public const bool DEFAULT_WITH_EVENTS = true;

        /// <summary>
        /// An empty name means no variable is chosen; Check compares against this value to report
        /// CE0040.
        /// </summary>
        public const string DEFAULT_COMMIT_VARIABLE_NAME = "";

        public const bool DEFAULT_REFRESH_IN_CLIENT = false;

        public CommitAction(ActionActivity container) : base(container)
        {
            _withEvents = new UndoAware<bool>(this, DEFAULT_WITH_EVENTS, false);
            _commitVariableName = new UndoAware<string>(this, DEFAULT_COMMIT_VARIABLE_NAME, false);
            _refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT, false);
        }

        #region Properties

        private readonly UndoAware<bool> _withEvents;

        [ModelProperty("WithEvents", RetentionType.Saved, SdkName = "withEvents")]
        public bool WithEvents
        {
            get => _withEvents.Value;
            set => _withEvents.Value = value;
        }

        private readonly UndoAware<string> _commitVariableName;

        [ModelProperty("CommitVariableName", RetentionType.Saved, SdkName = "commitVariableName")]
        public string CommitVariableName
        {
            get => _commitVariableName.Value;
            set => _commitVariableName.Value = value;
        }

        private readonly UndoAware<bool> _refreshInClient;

        [ModelProperty("RefreshInClient", RetentionType.Saved, SdkName = "refreshInClient")]
        public bool RefreshInClient
        {
            get => _refreshInClient.Value;
            set => _refreshInClient.Value = value;
        }
        #endregion

        #region IVariableUser members

        /// <summary>
        /// Return null if not found.
        /// </summary>
        public Variable GetVariable()
        {
            return MicroflowActionUtil.FindVariable(this, CommitVariableName);
        }
        #endregion

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (CommitVariableName == DEFAULT_COMMIT_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED).At(this);
            }
            else
            {
                // The lookup may find no variable for a non-empty name; GetVariableProblem
                // reads its DataType, so it is only called when a variable is found.
                var commitVariable = GetVariable();
                // The lookup may find no variable for a non-empty name; in that case no type
                // problem is reported here.
                if (commitVariable != null)
                {
                    problems.AddErrorIfHasValue(GetVariableProblem(commitVariable)).At(this);
                }
            }
        }

        internal IEntity Entity => MicroflowActionUtil.FindEntityOfVariableType(this, CommitVariableName);

        public override void OnPostInsert()
        {
            base.OnPostInsert();

            // After insertion into a nanoflow both flags are forced to true, overwriting whatever
            // values they held.
            if (GetDocument() is Nanoflow)
            {
                WithEvents = true;
                RefreshInClient = true;
            }
        }

        protected override IEnumerable<EventHandler> ComputeApplicableEventHandlers()
        {
            // With events off the list is empty, so no handlers apply; with events on only commit
            // handlers of the variable's entity are considered.
            IList<EventType> eventTypes = WithEvents ? ObjectUtil.Singleton(EventType.Commit) : new List<EventType>();
            return MicroflowActionUtil.ComputeApplicableEventHandlers(eventTypes, MicroflowActionUtil.FindEntityOfVariableType(this, CommitVariableName));
        }

        public Option<ProblemDescription> GetVariableProblem(Variable commitVariable)
        {
            Result result;
            // The kind check runs first; for example, a string variable yields CE0041 and the
            // commit capability is never checked.
            if (commitVariable.DataType.Kind != DataTypeKind.Object && commitVariable.DataType.Kind != DataTypeKind.List)
            {
                return ProblemDescriptions.CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST(commitVariable.Name, commitVariable.DataType.ToString());
            }

            // When the type has no entity identifier or it doesn't resolve, the result falls back
            // to success and no capability error is raised.
            result = commitVariable.DataType.EntityId?.Resolve(this)?.Capabilities.CanCommit ?? Result.Success();
            if (result.Failed)
            {
                return ProblemDescriptions.CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED(commitVariable.Name, commitVariable.DataType.ToString(), result.ErrorMessage);
            }

            return Option<ProblemDescription>.None;
        }

        public override LocalizableString GetCaption()
        {
            // A null or empty name gives the bare "Commit" caption; otherwise the variable name is
            // quoted.
            return string.IsNullOrEmpty(CommitVariableName)
                ? Localizations.I18nWithContext("Commit", LocalizationContext)
                : Localizations.I18nWithContext("Commit '{0}'", LocalizationContext, CommitVariableName);
        }

        public override bool HasClientSideEffect => RefreshInClient;

        public void RenameVariable(string oldName, string newName)
        {
            // Only an exact name match is renamed; other names are left as they are.
            if (CommitVariableName == oldName)
            {
                CommitVariableName = newName;
            }
        }

        public IList<string> GetUsedVariables()
        {
            return !string.IsNullOrEmpty(CommitVariableName)
                ? ObjectUtil.Singleton(CommitVariableName)
                : new List<string>();
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The usage recorded is the entity of the committed variable's type, not the variable
            // itself.
            addUsage(this, GetVariableType(CommitVariableName).EntityId, "", null, null, true, true);
        }

        /// <summary>
        /// Events on map to Yes, events off to YesWithoutEvents.
        /// </summary>
        CommitEnum ICommitAction.Commit => WithEvents ? CommitEnum.Yes : CommitEnum.YesWithoutEvents;

        public override string GetHelpPageName() => "committing-objects";
    }
}
