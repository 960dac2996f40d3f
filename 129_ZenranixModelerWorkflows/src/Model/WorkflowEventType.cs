/*
 * Lists the kinds of workflow event as a plain enum with no explicit values, so each member's
 * number is its position in the list, counted from zero.
 */
namespace Zenranix.Modeler.Workflows.Model
{
    public enum WorkflowEventType
    {
        /// <summary>
        /// Being first, this member has the value 0, which is also what an unassigned field or
        /// default(WorkflowEventType) holds.
        /// </summary>
        WorkflowCompleted,
        WorkflowInitiated,
        WorkflowRestarted,
        WorkflowFailed,
        WorkflowAborted,
        WorkflowPaused,
        WorkflowUnpaused,
        WorkflowRetried,
        WorkflowUpdated,
        WorkflowUpgraded,
        WorkflowConflicted,
        WorkflowResolved,
        WorkflowJumpToOptionApplied,
        StartEventExecuted,
        EndEventExecuted,
        DecisionExecuted,
        JumpExecuted,
        ParallelSplitExecuted,
        ParallelMergeExecuted,
        CallWorkflowStarted,
        CallWorkflowEnded,
        CallMicroflowStarted,
        CallMicroflowEnded,
        WaitForNotificationStarted,
        WaitForNotificationEnded,
        WaitForTimerStarted,
        WaitForTimerEnded,
        UserTaskStarted,
        MultiUserTaskOutcomeSelected,
        UserTaskEnded,
        NonInterruptingTimerEventExecuted,
        InterruptingTimerEventExecuted
    }
}
