/*
 * Completion criteria that hold a threshold, whether that threshold is Absolute or Relative, and
 * an optional fallback outcome. Check validates them against the MultiUserTaskActivity that
 * contains them. A new instance is Relative with a threshold of 50 and no fallback.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

[UINameAttribute("Threshold")]
[ModelClass("Workflows", "ThresholdCompletionCriteria", SdkName = "Workflows$ThresholdCompletionCriteria")]
public sealed class ThresholdCompletionCriteria : UserTaskCompletionCriteria, ICompletionCriteriaWithFallback
{
	public const CompletionType DEFAULT_COMPLETION_TYPE = CompletionType.Relative;
	public const int DEFAULT_THRESHOLD = 50;

	readonly UndoAware<CompletionType> _completionType;
	readonly UndoAware<int> _threshold;
	readonly UndoAware<UserTaskOutcome> _fallbackOutcome;

	[ModelProperty("CompletionType", RetentionType.Reference, SdkName = "completionType")]
	public CompletionType CompletionType
	{
		get { return _completionType.Value; }
		set { _completionType.Value = value; }
	}

	[ModelProperty("Threshold", RetentionType.Reference, SdkName = "threshold")]
	public int Threshold
	{
		get { return _threshold.Value; }
		set { _threshold.Value = value; }
	}

	/// <summary>
	/// Stored as a local internal pointer to an outcome, and may be left null.
	/// </summary>
	[ModelProperty("FallbackOutcomePointer", RetentionType.Reference, StorageType = StorageType.LocalInternal, Optional = true, SdkName = "fallbackOutcome")]
	public UserTaskOutcome FallbackOutcome
	{
		get { return _fallbackOutcome.Value; }
		set { _fallbackOutcome.Value = value; }
	}

	internal override void Check(IProblems problems)
	{
		// Only the Absolute case is compared, and only when the task's input is an
		// AbsoluteAmountUserInput: threshold 5 with amount 3 gives CE1872, and 3 with 3 passes. A
		// percentage input, or a Relative type, is not range-checked here.
		if (CompletionType == CompletionType.Absolute) {
			var absoluteAmountUserInput = MultiUserTask.TargetUserInput as AbsoluteAmountUserInput;
			if (absoluteAmountUserInput != null && Threshold > absoluteAmountUserInput.Amount) {
				problems.AddError(ProblemDescriptions.CE1872__USER_TASK_COMPLETION_THRESHOLD_AMOUNT_CANNOT_BE_HIGHER_THAN_ABSOLUTE_PARTICIPANT_INPUT_AMOUNT).AtProperty(this, "Amount");
			}
		}

		// A fallback is needed only when the task has more than one outcome; with zero or one
		// outcome a null FallbackOutcome gives no error.
		if (MultiUserTask.Outcomes.Count > 1 && FallbackOutcome == null) {
			problems.AddError(ProblemDescriptions.CE1866__USER_TASK_COMPLETION_FALLBACK_OUTCOME_VALUE_IS_REQUIRED).AtProperty(this, "Fallback outcome");
		}
	}

	public ThresholdCompletionCriteria(IDocumentObject container) : base(container)
	{
		_completionType = new UndoAware<CompletionType>(this, DEFAULT_COMPLETION_TYPE);
		_threshold = new UndoAware<int>(this, DEFAULT_THRESHOLD);
		_fallbackOutcome = new UndoAware<UserTaskOutcome>(this, null);
	}
}
