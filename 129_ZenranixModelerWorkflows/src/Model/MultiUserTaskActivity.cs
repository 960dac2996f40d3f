/*
 * Models a user task given to several users. It adds, on top of UserTaskActivity, which users are
 * targeted, when the task counts as complete, and an await-all-users flag, each kept in UndoAware
 * so edits can be undone. The constructor fills these with an AllUserInput, a
 * ConsensusCompletionCriteria and false. Check extends the base checks with the completion
 * criteria's own check.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
    [UIName("Multi-user task")]
    [ModelClass("Workflows", "MultiUserTaskActivity", SdkName = "Workflows$MultiUserTaskActivity")]
    public sealed class MultiUserTaskActivity : UserTaskActivity
    {
        /// <summary>
        /// Same value the constructor stores as the initial AwaitAllUsers.
        /// </summary>
        public const bool DEFAULT_AWAIT_ALL_USERS = false;
        public override string GetHelpPageName()
        {
            return "multi-user-task";
        }

        /// <summary>
        /// Base checks run first. CompletionCriteria cannot be null here, because the constructor
        /// sets a default and the setter rejects null.
        /// </summary>
        internal override void Check(IProblems problems)
        {
            base.Check(problems);
            CompletionCriteria.Check(problems);
        }

        public MultiUserTaskActivity(Flow container)
            : base(container)
        {
            // The default child objects are created with this activity as their owner.
            _targetUserInput = new UndoAware<TargetUserInput>(this, new AllUserInput(this));
            _completionCriteria = new UndoAware<UserTaskCompletionCriteria>(this, new ConsensusCompletionCriteria(this));
            _awaitAllUsers = new UndoAware<bool>(this, false);
        }

        private readonly UndoAware<TargetUserInput> _targetUserInput;
        private readonly UndoAware<UserTaskCompletionCriteria> _completionCriteria;
        private readonly UndoAware<bool> _awaitAllUsers;

        #region Properties

        [ModelProperty("TargetUserInput", RetentionType.Full, SdkName = "targetUserInput")]
        public TargetUserInput TargetUserInput
        {
            get
            {
                return _targetUserInput.Value;
            }
            // Rejects null. After storing the value, points the child's Container back to this
            // activity so it belongs to it.
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _targetUserInput.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("CompletionCriteria", RetentionType.Full, SdkName = "completionCriteria")]
        public UserTaskCompletionCriteria CompletionCriteria
        {
            get
            {
                return _completionCriteria.Value;
            }
            // Same ownership rule as TargetUserInput: null throws, otherwise the criteria object's
            // Container becomes this activity.
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _completionCriteria.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("AwaitAllUsers", RetentionType.Full, SdkName = "awaitAllUsers")]
        public bool AwaitAllUsers
        {
            get
            {
                return _awaitAllUsers.Value;
            }
            set
            {
                _awaitAllUsers.Value = value;
            }
        }

        #endregion
    }
}
