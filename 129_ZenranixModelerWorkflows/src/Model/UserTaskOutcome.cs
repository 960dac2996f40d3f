/*
 * Models one outcome of a user task activity, with a Value string held in an undo-aware field.
 * Validation requires Value to be non-blank and unique among the task's outcomes. Left/right
 * reordering reads this outcome's position in the task's Outcomes list and hands the move to the
 * task. Obsolete members and a nested identifier type build a workflow-scoped identifier from the
 * legacy stored Name and parse it from text.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
    /// <summary>
    /// Represents a user task outcome on a <see cref="UserTaskActivity"/>.
    /// </summary>
    [ModelClass("Workflows", "UserTaskOutcome", SdkName = "Workflows$UserTaskOutcome")]
    public sealed class UserTaskOutcome : Outcome, IIdentifiable
    {
        public const string DefaultOutcomeValue = "Outcome";
        public const string DEFAULT_VALUE = "";

        readonly UndoAware<string> _value;

        /// <summary>
        /// Gets the user task.
        /// </summary>
        public UserTaskActivity Task
        {
            get
            {
                // The cast throws InvalidCastException when the container is some other kind of
                // WorkflowActivity, so every member reached through Task assumes a
                // UserTaskActivity parent.
                return (UserTaskActivity) Container;
            }
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            // Null, empty or whitespace-only values are reported here, and the duplicate check
            // still runs afterwards, so two blank outcomes produce both errors.
            if (string.IsNullOrWhiteSpace(Value))
                problems.AddError(ProblemDescriptions.CE1865__USER_TASK_OUTCOME_VALUE_IS_REQUIRED);

            // The duplicate error is attached to the Value property.
            if (IsUserTaskOutcomeValueDuplicate())
                problems
                    .AddError(
                        ProblemDescriptions.CE1864__USER_TASK_OUTCOME_CONTAINS_DUPLICATE_OUTCOMES(Value))
                    .AtProperty(this, nameof(Value));
        }

        [UINameProperty]
        public string UIName
        {
            get
            {
                return Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this object's position can be moved to the left.
        /// </summary>
        public override bool CanMoveLeft()
        {
            // IndexOf gives the position in the task's ordered list: with outcomes A, B, C, A is
            // at 0 and cannot move left, while B at 1 can.
            return Task.Outcomes.IndexOf(this) > 0;
        }

        /// <summary>
        /// Gets a value indicating whether this object's position can be moved to the right.
        /// </summary>
        public override bool CanMoveRight()
        {
            // The last index is Count - 1: with three outcomes, C at index 2 fails 2 < 2 and
            // cannot move right.
            return Task.Outcomes.IndexOf(this) < Task.Outcomes.Count - 1;
        }

        /// <summary>
        /// Moves this object's position to the left.
        /// </summary>
        public override void MoveLeft()
        {
            Task.MoveOutcomeLeft(this);
        }

        /// <summary>
        /// Moves this object's position to the right.
        /// </summary>
        public override void MoveRight()
        {
            Task.MoveOutcomeRight(this);
        }

        internal bool IsUserTaskOutcomeValueDuplicate()
        {
            var value = Value;

            return IsUserTaskOutcomeValueDuplicate(value);
        }

        /// <summary>
        /// Compares Value with exact, case-sensitive string equality against every other outcome of
        /// the same task. The outcome itself is excluded by ID, so it is never counted against its
        /// own value. This overload accepts any candidate value, not only the current one.
        /// </summary>
        internal bool IsUserTaskOutcomeValueDuplicate(string value)
        {
            return
                Task.Outcomes
                    .Where(o => o.ID != ID)
                    .Any(o => o.Value == value);
        }

        [Obsolete]
        Identifier IIdentifiable.Identifier => Identifier;

        /// <summary>
        /// Built from the workflow's identifier and the legacy Name, not from Value.
        /// </summary>
        [Obsolete]
        internal UserTaskOutcomeIdentifier Identifier => new UserTaskOutcomeIdentifier(GetWorkflow().Identifier, Name);

        [Obsolete]
        public string Name => OldName;

        [ModelProperty("Name", RetentionType = default(RetentionType))]
        [Obsolete]
        internal string OldName { get; set; }

        [ModelProperty("Caption", RetentionType = default(RetentionType))]
        [Obsolete]
        internal string OldCaption { get; set; }

        public UserTaskOutcome(WorkflowActivity container)
        : base(container)
        {
            this._value = new UndoAware<string>(this, DEFAULT_VALUE);
        }

        /// <summary>
        /// Gets or sets the Value of this user task outcome.
        /// </summary>
        [ModelProperty("Value", SdkName = "value", RetentionType = RetentionType.ExceptClone, IsPublic = true)]
        public string Value
        {
            get { return this._value.Value; }
            set { this._value.Value = value; }
        }
    }

    /// <summary>
    /// Identifier of <see cref="UserTaskOutcome"/>.
    /// </summary>
    [Obsolete]
    public class UserTaskOutcomeIdentifier : IdentifierWithParent<UserTaskOutcomeIdentifier, UserTaskOutcome, Workflow>
    {
        public UserTaskOutcomeIdentifier(Identifier<Workflow> parentId, string name) : base(parentId, name) {}

        protected override System.Collections.Generic.IEnumerable<UserTaskOutcome> GetObjectsInSameScope(Workflow parent)
        {
            // The scope is every UserTaskOutcome stored in the workflow, across all of its user
            // tasks.
            return parent.GetAllStorageObjects<UserTaskOutcome>();
        }

        [FromStorage]
        public static UserTaskOutcomeIdentifier FromString(string text)
        {
            // The module and workflow identifier types give the parent levels the text is parsed
            // against.
            return Identifier.FromString<UserTaskOutcomeIdentifier>(text, typeof(ModuleIdentifier),
                typeof(WorkflowIdentifier));
        }
    }
}
