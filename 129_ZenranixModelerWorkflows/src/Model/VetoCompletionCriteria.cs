using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
    /// <summary>
    /// Specifies the completion criteria for the multi user task.
    /// The decisions are: "Yes" and "No". "Veto" outcome is treated based on its value - falling into
    /// "Yes"/"No" decision branches by being added to respective sets of completion(acceptance).
    /// </summary>
    [UINameAttribute("Veto")]
    [ModelClass("Workflows", "VetoCompletionCriteria", SdkName = "Workflows$VetoCompletionCriteria")]
    public sealed class VetoCompletionCriteria : UserTaskCompletionCriteria
    {
        readonly UndoAware<UserTaskOutcome> _vetoOutcome;

        internal override void Check(IProblems problems)
        {
            // Both rules are checked independently, so a task missing the veto outcome and having
            // the wrong outcome count reports two errors.
            if (VetoOutcome == null)
                problems
                    .AddError(ProblemDescriptions.CE1867__USER_TASK_COMPLETION_VETO_OUTCOME_VALUE_IS_REQUIRED)
                    .AtProperty(this, "Veto outcome");

            // The veto rule needs exactly two outcomes, one for each branch of the yes or no
            // decision; one or three outcomes are both errors.
            if (MultiUserTask.Outcomes.Count != 2)
                problems.AddError(
                    ProblemDescriptions.CE1868__USER_TASK_COMPLETION_VETO_MUST_HAVE_TWO_OUTCOMES)
                    .AtProperty(this, "Veto outcome");
        }

        public VetoCompletionCriteria(IDocumentObject container)
            : base(container)
        {
            // No default is given, so a new criteria has no veto outcome and fails the check until
            // one is chosen.
            _vetoOutcome = new UndoAware<UserTaskOutcome>(this);
        }

        /// <summary>
        /// Gets or sets the Veto outcome
        /// </summary>
        [ModelProperty("VetoOutcomePointer", SdkName = "vetoOutcome", RetentionType = RetentionType.ExceptClone,
            StorageType = StorageType.Pointer, Optional = true)]
        public UserTaskOutcome VetoOutcome
        {
            get { return this._vetoOutcome.Value; }
            set { this._vetoOutcome.Value = value; }
        }
    }
}
