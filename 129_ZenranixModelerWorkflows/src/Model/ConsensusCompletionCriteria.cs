/*
 * A user task completion criterion, "Consensus", that requires a fallback outcome. Its only check
 * reports an error when that fallback is unset.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("Consensus")]
[ModelClass("Workflows", "ConsensusCompletionCriteria", SdkName = "Workflows$ConsensusCompletionCriteria")]
public sealed class ConsensusCompletionCriteria : UserTaskCompletionCriteria, ICompletionCriteriaWithFallback
{
    private readonly UndoAware<UserTaskOutcome?> _fallbackOutcome;

    public ConsensusCompletionCriteria(IDocumentObject container) : base(container)
    {
        this._fallbackOutcome = new UndoAware<UserTaskOutcome?>(this, null, false);
    }

    /// <summary>
    /// Stored as an internal reference to a UserTaskOutcome object rather than as an identifier, so
    /// it points at an outcome within the same model.
    /// </summary>
    [ModelProperty("FallbackOutcomePointer", RetentionType.Snapshot, SdkName = "fallbackOutcome", StorageType = StorageType.InternalReference,
        Optional = true)]
    public UserTaskOutcome? FallbackOutcome
    {
        get => this._fallbackOutcome.Value;
        set => this._fallbackOutcome.Value = value;
    }

    /// <summary>
    /// Does not call base.Check; the fallback outcome is the only rule applied here.
    /// </summary>
    internal override void Check(IProblems problems)
    {
        if (this.FallbackOutcome == null)
        {
            problems.AddError(ProblemDescriptions.CE1866__USER_TASK_COMPLETION_FALLBACK_OUTCOME_VALUE_IS_REQUIRED)
                    .AtProperty(this, "Fallback outcome");
        }
    }
}
