/*
 * Holds the fixed, module-qualified identifiers under which the System module's workflow entities,
 * attributes, associations, queues and enumerations are named. Entities, associations, queues and
 * enumerations are each parsed once from a "System.Name" string through their FromString
 * factories. Attributes are built instead by pairing an already-created owning entity identifier
 * with a bare attribute name. All fields are static readonly and are set in textual order on first
 * use of the class, so each attribute line depends on its entity being declared above it, and
 * callers only read the resulting values.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.Workflows
{
    /// <summary>
    /// Static, so every identifier is created once, on the class's first use, and shared by all
    /// callers; a new field must be placed after any field its initializer reads, or it will see
    /// that field's default value rather than the parsed identifier.
    /// </summary>
    public static class WorkflowModuleIdentifiers
    {
        /// <summary>
        /// No initializer in this class reads this field; it sits with the workflow entities so
        /// callers can reach System.User through the same class.
        /// </summary>
        public static readonly EntityIdentifier User = EntityIdentifier.FromString("System.User");
        /// <summary>
        /// Must stay above every field that reads it: the WorkflowInstance alias and the attribute
        /// identifiers from WorkflowName to WorkflowReason. C# runs static initializers top to
        /// bottom, so moving it lower would hand those fields an uninitialized value.
        /// </summary>
        public static readonly EntityIdentifier Workflow = EntityIdentifier.FromString("System.Workflow");
        // The names 008's workflow overview page generator uses: the workflow instance is System.Workflow, its
        // context entity and the association to it are those of SystemModuleIdentifiers (System.WorkflowContext).
        public static readonly EntityIdentifier WorkflowInstance = Workflow;
        /// <summary>
        /// Reused from SystemModuleIdentifiers rather than parsed again, so both classes expose the
        /// same value; reading it here runs that class's static initialization first if it has not
        /// happened yet.
        /// </summary>
        public static readonly EntityIdentifier WorkflowContextInstance = SystemModuleIdentifiers.WorkflowContextInstance;
        /// <summary>
        /// Parsed from its own string rather than built from the two entity fields, so renaming
        /// either end entity would leave this association identifier unchanged.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowInstanceToWorkflowContext = AssociationIdentifier.FromString("System.Workflow_WorkflowContext");
        /// <summary>
        /// The entity part comes from the Workflow field and only the bare name "Name" is given, so
        /// attribute strings carry no "System." prefix; only entity, association, queue and
        /// enumeration strings are module-qualified.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowName = new AttributeIdentifier(Workflow, "Name");
        public static readonly AttributeIdentifier WorkflowDescription = new AttributeIdentifier(Workflow, "Description");
        public static readonly AttributeIdentifier WorkflowStartTime = new AttributeIdentifier(Workflow, "StartTime");
        public static readonly AttributeIdentifier WorkflowEndTime = new AttributeIdentifier(Workflow, "EndTime");
        public static readonly AttributeIdentifier WorkflowDueDate = new AttributeIdentifier(Workflow, "DueDate");
        public static readonly AttributeIdentifier WorkflowCanBeRestarted = new AttributeIdentifier(Workflow, "CanBeRestarted");
        public static readonly AttributeIdentifier WorkflowCanBeContinued = new AttributeIdentifier(Workflow, "CanBeContinued");
        public static readonly AttributeIdentifier WorkflowCanApplyJumpTo = new AttributeIdentifier(Workflow, "CanApplyJumpTo");
        public static readonly AttributeIdentifier WorkflowState = new AttributeIdentifier(Workflow, "State");
        public static readonly AttributeIdentifier WorkflowReason = new AttributeIdentifier(Workflow, "Reason");
        /// <summary>
        /// No attribute identifier in this class is built on WorkflowVersion or
        /// WorkflowDefinition's sibling entities other than those shown, so WorkflowVersion appears
        /// only as an entity and in association names.
        /// </summary>
        public static readonly EntityIdentifier WorkflowVersion = EntityIdentifier.FromString("System.WorkflowVersion");
        /// <summary>
        /// Declared before its four attribute identifiers for the same initialization-order reason
        /// as Workflow.
        /// </summary>
        public static readonly EntityIdentifier WorkflowDefinition = EntityIdentifier.FromString("System.WorkflowDefinition");
        public static readonly AttributeIdentifier WorkflowDefinitionName = new AttributeIdentifier(WorkflowDefinition, "Name");
        public static readonly AttributeIdentifier WorkflowDefinitionTitle = new AttributeIdentifier(WorkflowDefinition, "Title");
        public static readonly AttributeIdentifier WorkflowDefinitionIsObsolete = new AttributeIdentifier(WorkflowDefinition, "IsObsolete");
        public static readonly AttributeIdentifier WorkflowDefinitionIsLocked = new AttributeIdentifier(WorkflowDefinition, "IsLocked");
        /// <summary>
        /// The field name says ActivityInstance, but the parsed entity is System.WorkflowActivity;
        /// code that compares strings must use the latter.
        /// </summary>
        public static readonly EntityIdentifier WorkflowActivityInstance = EntityIdentifier.FromString("System.WorkflowActivity");
        /// <summary>
        /// Precedes its Outcome and Time attributes so that both receive a set entity identifier
        /// when they are constructed.
        /// </summary>
        public static readonly EntityIdentifier WorkflowActivityUserTaskOutcome = EntityIdentifier.FromString("System.WorkflowActivityUserTaskOutcome");
        public static readonly AttributeIdentifier WorkflowActivityUserTaskOutcomeOutcome = new AttributeIdentifier(WorkflowActivityUserTaskOutcome, "Outcome");
        public static readonly AttributeIdentifier WorkflowActivityUserTaskOutcomeTime = new AttributeIdentifier(WorkflowActivityUserTaskOutcome, "Time");
        public static readonly EntityIdentifier WorkflowUserTaskDefinition = EntityIdentifier.FromString("System.WorkflowUserTaskDefinition");
        public static readonly AttributeIdentifier WorkflowUserTaskDefinitionName = new AttributeIdentifier(WorkflowUserTaskDefinition, "Name");
        public static readonly AttributeIdentifier WorkflowUserTaskDefinitionIsObsolete = new AttributeIdentifier(WorkflowUserTaskDefinition, "IsObsolete");
        /// <summary>
        /// WorkflowEndedUserTask below is a separate entity; every attribute identifier from
        /// WorkflowUserTaskName to WorkflowUserTaskCompletionType is bound to WorkflowUserTask, and
        /// none in this class is bound to the ended variant.
        /// </summary>
        public static readonly EntityIdentifier WorkflowUserTask = EntityIdentifier.FromString("System.WorkflowUserTask");
        public static readonly EntityIdentifier WorkflowEndedUserTask = EntityIdentifier.FromString("System.WorkflowEndedUserTask");
        public static readonly AttributeIdentifier WorkflowUserTaskName = new AttributeIdentifier(WorkflowUserTask, "Name");
        public static readonly AttributeIdentifier WorkflowUserTaskDescription = new AttributeIdentifier(WorkflowUserTask, "Description");
        public static readonly AttributeIdentifier WorkflowUserTaskStartTime = new AttributeIdentifier(WorkflowUserTask, "StartTime");
        public static readonly AttributeIdentifier WorkflowUserTaskEndTime = new AttributeIdentifier(WorkflowUserTask, "EndTime");
        public static readonly AttributeIdentifier WorkflowUserTaskDueDate = new AttributeIdentifier(WorkflowUserTask, "DueDate");
        /// <summary>
        /// This attribute keeps the plain name WorkflowUserTaskOutcome, which is why the outcome
        /// entity declared next takes an Entity suffix to avoid a clash.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowUserTaskOutcome = new AttributeIdentifier(WorkflowUserTask, "Outcome");
        public static readonly AttributeIdentifier WorkflowUserTaskState = new AttributeIdentifier(WorkflowUserTask, "State");
        public static readonly AttributeIdentifier WorkflowUserTaskCompletionType = new AttributeIdentifier(WorkflowUserTask, "CompletionType");
        /// <summary>
        /// As with the ended user task, the ended outcome entity gets no attribute identifiers
        /// here; Outcome and Time below are bound only to WorkflowUserTaskOutcomeEntity.
        /// </summary>
        public static readonly EntityIdentifier WorkflowUserTaskOutcomeEntity = EntityIdentifier.FromString("System.WorkflowUserTaskOutcome");
        public static readonly EntityIdentifier WorkflowEndedUserTaskOutcomeEntity = EntityIdentifier.FromString("System.WorkflowEndedUserTaskOutcome");
        public static readonly AttributeIdentifier WorkflowUserTaskOutcomeOutcome = new AttributeIdentifier(WorkflowUserTaskOutcomeEntity, "Outcome");
        public static readonly AttributeIdentifier WorkflowUserTaskOutcomeTime = new AttributeIdentifier(WorkflowUserTaskOutcomeEntity, "Time");
        /// <summary>
        /// The jump-to entities declared here are tied together only by the association strings
        /// that begin with their names, further down; none of those associations references these
        /// fields directly.
        /// </summary>
        public static readonly EntityIdentifier WorkflowJumpToDetails = EntityIdentifier.FromString("System.WorkflowJumpToDetails");
        public static readonly EntityIdentifier WorkflowCurrentActivity = EntityIdentifier.FromString("System.WorkflowCurrentActivity");
        public static readonly AttributeIdentifier WorkflowCurrentActivityAction = new AttributeIdentifier(WorkflowCurrentActivity, "Action");
        public static readonly EntityIdentifier WorkflowActivityDetails = EntityIdentifier.FromString("System.WorkflowActivityDetails");
        public static readonly AttributeIdentifier WorkflowActivityDetailsActivityId = new AttributeIdentifier(WorkflowActivityDetails, "ActivityId");
        public static readonly AttributeIdentifier WorkflowActivityDetailsActivityCaption = new AttributeIdentifier(WorkflowActivityDetails, "ActivityCaption");
        public static readonly AttributeIdentifier WorkflowActivityDetailsActivityType = new AttributeIdentifier(WorkflowActivityDetails, "ActivityType");
        public static readonly AttributeIdentifier WorkflowActivityDetailsExistsInCurrentVersion = new AttributeIdentifier(WorkflowActivityDetails, "ExistsInCurrentVersion");
        /// <summary>
        /// From here the association field names paraphrase their strings and sometimes differ from
        /// them, so the string, not the field name, is what identifies the association.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowToWorkflowDefinition = AssociationIdentifier.FromString("System.Workflow_WorkflowDefinition");
        public static readonly AssociationIdentifier WorkflowToCurrentActivity = AssociationIdentifier.FromString("System.Workflow_CurrentActivity");
        public static readonly AssociationIdentifier WorkflowUserTaskToWorkflow = AssociationIdentifier.FromString("System.WorkflowUserTask_Workflow");
        public static readonly AssociationIdentifier WorkflowUserTaskToWorkflowUserTaskDefinition = AssociationIdentifier.FromString("System.WorkflowUserTask_WorkflowUserTaskDefinition");
        public static readonly AssociationIdentifier WorkflowUserTaskDefinitionToWorkflowDefinition = AssociationIdentifier.FromString("System.WorkflowUserTaskDefinition_WorkflowDefinition");
        /// <summary>
        /// Assignees and TargetUsers are two distinct associations on the user task; the string
        /// decides which role is meant.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowUserTaskToAssignees = AssociationIdentifier.FromString("System.WorkflowUserTask_Assignees");
        public static readonly AssociationIdentifier WorkflowUserTaskToTargetUsers = AssociationIdentifier.FromString("System.WorkflowUserTask_TargetUsers");
        public static readonly AssociationIdentifier WorkflowUserTaskOutcomeToUser = AssociationIdentifier.FromString("System.WorkflowUserTaskOutcome_User");
        public static readonly AssociationIdentifier WorkflowUserTaskOutcomeToUserTask = AssociationIdentifier.FromString("System.WorkflowUserTaskOutcome_WorkflowUserTask");
        /// <summary>
        /// The field reads DefinitionToWorkflowVersion, but the role in the string is
        /// CurrentWorkflowVersion; it differs from WorkflowVersionToWorkflowDefinition on the next
        /// line, whose string starts from the version side.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowDefinitionToWorkflowVersion = AssociationIdentifier.FromString("System.WorkflowDefinition_CurrentWorkflowVersion");
        public static readonly AssociationIdentifier WorkflowVersionToWorkflowDefinition = AssociationIdentifier.FromString("System.WorkflowVersion_WorkflowDefinition");
        /// <summary>
        /// The field says TaskDefinition, but the string names WorkflowUserTaskDefinition.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowVersionToWorkflowTaskDefinition = AssociationIdentifier.FromString("System.WorkflowVersion_WorkflowUserTaskDefinition");
        /// <summary>
        /// Unlike most neighbours, this field name has no To; the string ends in _PreviousVersion,
        /// and WorkflowActivityPreviousActivity two lines down follows the same pattern.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowVersionPreviousVersion = AssociationIdentifier.FromString("System.WorkflowVersion_PreviousVersion");
        public static readonly AssociationIdentifier WorkflowActivityToWorkflowVersion = AssociationIdentifier.FromString("System.WorkflowActivity_WorkflowVersion");
        public static readonly AssociationIdentifier WorkflowActivityPreviousActivity = AssociationIdentifier.FromString("System.WorkflowActivity_PreviousActivity");
        /// <summary>
        /// Called ToSystemUser in code, yet the role in the string is Actor; searches by field name
        /// and by string will not match each other.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowActivityToSystemUser = AssociationIdentifier.FromString("System.WorkflowActivity_Actor");
        public static readonly AssociationIdentifier WorkflowActivityToSubWorkflow = AssociationIdentifier.FromString("System.WorkflowActivity_SubWorkflow");
        public static readonly AssociationIdentifier WorkflowActivityUserTaskOutcomeToWorkflowActivity = AssociationIdentifier.FromString("System.WorkflowActivityUserTaskOutcome_WorkflowActivity");
        public static readonly AssociationIdentifier WorkflowActivityUserTaskOutcomeToUser = AssociationIdentifier.FromString("System.WorkflowActivityUserTaskOutcome_User");
        /// <summary>
        /// The three jump-to associations all begin with System.WorkflowJumpToDetails_ and differ
        /// only in role: Workflow, CurrentActivities and AvailableActivities.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowJumpToDetailsWorkflow = AssociationIdentifier.FromString("System.WorkflowJumpToDetails_Workflow");
        public static readonly AssociationIdentifier WorkflowJumpToDetailsCurrentActivities = AssociationIdentifier.FromString("System.WorkflowJumpToDetails_CurrentActivities");
        public static readonly AssociationIdentifier WorkflowJumpToDetailsAvailableActivities = AssociationIdentifier.FromString("System.WorkflowJumpToDetails_AvailableActivities");
        /// <summary>
        /// The current-activity associations split by role into ApplicableTargets, ActivityDetails
        /// and JumpToTarget.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowCurrentActivityApplicableTargets = AssociationIdentifier.FromString("System.WorkflowCurrentActivity_ApplicableTargets");
        public static readonly AssociationIdentifier WorkflowCurrentActivityActivityDetails = AssociationIdentifier.FromString("System.WorkflowCurrentActivity_ActivityDetails");
        public static readonly AssociationIdentifier WorkflowCurrentActivityJumpToTarget = AssociationIdentifier.FromString("System.WorkflowCurrentActivity_JumpToTarget");
        /// <summary>
        /// Workflow execution and default task execution get separate queue identifiers, so code
        /// can address each queue on its own; the hyphenated part after the module prefix is taken
        /// exactly as written.
        /// </summary>
        public static readonly QueueIdentifier WorkflowQueue = QueueIdentifier.FromString("System.MendixWorkflows-WorkflowExecution");
        public static readonly QueueIdentifier DefaultTaskQueue = QueueIdentifier.FromString("System.MendixWorkflows-DefaultTaskExecution");
        /// <summary>
        /// The Enum suffix keeps these enumeration identifiers apart from the attribute identifiers
        /// WorkflowUserTaskState and WorkflowUserTaskCompletionType declared above.
        /// </summary>
        public static readonly EnumerationIdentifier WorkflowUserTaskStateEnum = EnumerationIdentifier.FromString("System.WorkflowUserTaskState");
        public static readonly EnumerationIdentifier WorkflowUserTaskCompletionTypeEnum = EnumerationIdentifier.FromString("System.WorkflowUserTaskCompletionType");

        /// <summary>
        /// The record entity repeats several Workflow attribute names (Name, Description,
        /// StartTime, EndTime, DueDate, State, Reason), but its identifiers are bound to
        /// WorkflowRecord, so they are not interchangeable with the Workflow ones despite matching
        /// names.
        /// </summary>
        public static readonly EntityIdentifier WorkflowRecord = EntityIdentifier.FromString("System.WorkflowRecord");
        /// <summary>
        /// WorkflowKey is an attribute, while WorkflowRecordToWorkflow further down is an
        /// association, so the record carries both a key value and a link to the workflow.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowRecordWorkflowKey = new AttributeIdentifier(WorkflowRecord, "WorkflowKey");
        public static readonly AttributeIdentifier WorkflowRecordName = new AttributeIdentifier(WorkflowRecord, "Name");
        public static readonly AttributeIdentifier WorkflowRecordDescription = new AttributeIdentifier(WorkflowRecord, "Description");
        public static readonly AttributeIdentifier WorkflowRecordStartTime = new AttributeIdentifier(WorkflowRecord, "StartTime");
        public static readonly AttributeIdentifier WorkflowRecordEndTime = new AttributeIdentifier(WorkflowRecord, "EndTime");
        public static readonly AttributeIdentifier WorkflowRecordDueDate = new AttributeIdentifier(WorkflowRecord, "DueDate");
        public static readonly AttributeIdentifier WorkflowRecordState = new AttributeIdentifier(WorkflowRecord, "State");
        public static readonly AttributeIdentifier WorkflowRecordReason = new AttributeIdentifier(WorkflowRecord, "Reason");
        /// <summary>
        /// Owner is a role name in the string; no field in this class says which entity sits at its
        /// other end.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowRecordToWorkflow = AssociationIdentifier.FromString("System.WorkflowRecord_Workflow");
        public static readonly AssociationIdentifier WorkflowRecordToOwner = AssociationIdentifier.FromString("System.WorkflowRecord_Owner");
        public static readonly AssociationIdentifier WorkflowRecordToWorkflowDefinition = AssociationIdentifier.FromString("System.WorkflowRecord_WorkflowDefinition");
        /// <summary>
        /// Declared before its sixteen attribute identifiers for the same top-to-bottom
        /// initialization reason as the other entities.
        /// </summary>
        public static readonly EntityIdentifier WorkflowActivityRecord = EntityIdentifier.FromString("System.WorkflowActivityRecord");
        /// <summary>
        /// ActivityKey and PreviousActivityKey sit beside the
        /// WorkflowActivityRecordToPreviousActivity association, so the predecessor can be
        /// expressed both as a key value and as a link.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowActivityRecordActivityKey = new AttributeIdentifier(WorkflowActivityRecord, "ActivityKey");
        public static readonly AttributeIdentifier WorkflowActivityRecordPreviousActivityKey = new AttributeIdentifier(WorkflowActivityRecord, "PreviousActivityKey");
        public static readonly AttributeIdentifier WorkflowActivityRecordCaption = new AttributeIdentifier(WorkflowActivityRecord, "Caption");
        /// <summary>
        /// The field adds a Record prefix but the attribute string is ActivityType, the same name
        /// used by WorkflowActivityDetailsActivityType on its own entity.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowActivityRecordType = new AttributeIdentifier(WorkflowActivityRecord, "ActivityType");
        /// <summary>
        /// The field says ExecutionState while the attribute string is State; the field name echoes
        /// WorkflowActivityExecutionStateEnum declared below.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowActivityRecordExecutionState = new AttributeIdentifier(WorkflowActivityRecord, "State");
        public static readonly AttributeIdentifier WorkflowActivityRecordStartTime = new AttributeIdentifier(WorkflowActivityRecord, "StartTime");
        public static readonly AttributeIdentifier WorkflowActivityRecordEndTime = new AttributeIdentifier(WorkflowActivityRecord, "EndTime");
        public static readonly AttributeIdentifier WorkflowActivityRecordOutcome = new AttributeIdentifier(WorkflowActivityRecord, "Outcome");
        public static readonly AttributeIdentifier WorkflowActivityRecordMicroflowName = new AttributeIdentifier(WorkflowActivityRecord, "MicroflowName");
        /// <summary>
        /// The Task-prefixed attributes hold user-task details on the activity record itself,
        /// alongside the UserTask and UserTaskDefinition associations declared at the end of this
        /// group.
        /// </summary>
        public static readonly AttributeIdentifier WorkflowActivityRecordTaskName = new AttributeIdentifier(WorkflowActivityRecord, "TaskName");
        public static readonly AttributeIdentifier WorkflowActivityRecordTaskDescription = new AttributeIdentifier(WorkflowActivityRecord, "TaskDescription");
        public static readonly AttributeIdentifier WorkflowActivityRecordTaskDueDate = new AttributeIdentifier(WorkflowActivityRecord, "TaskDueDate");
        public static readonly AttributeIdentifier WorkflowActivityRecordTaskCompletionType = new AttributeIdentifier(WorkflowActivityRecord, "TaskCompletionType");
        public static readonly AttributeIdentifier WorkflowActivityRecordTaskRequiredUsers = new AttributeIdentifier(WorkflowActivityRecord, "TaskRequiredUsers");
        public static readonly AttributeIdentifier WorkflowActivityRecordReason = new AttributeIdentifier(WorkflowActivityRecord, "Reason");
        /// <summary>
        /// Actor and SubWorkflow mirror the roles of WorkflowActivityToSystemUser and
        /// WorkflowActivityToSubWorkflow, but these strings start from WorkflowActivityRecord and
        /// are separate associations.
        /// </summary>
        public static readonly AssociationIdentifier WorkflowActivityRecordToActor = AssociationIdentifier.FromString("System.WorkflowActivityRecord_Actor");
        public static readonly AssociationIdentifier WorkflowActivityRecordToSubWorkflow = AssociationIdentifier.FromString("System.WorkflowActivityRecord_SubWorkflow");
        public static readonly AssociationIdentifier WorkflowActivityRecordToPreviousActivity = AssociationIdentifier.FromString("System.WorkflowActivityRecord_PreviousActivity");
        public static readonly AssociationIdentifier WorkflowActivityRecordToUserTask = AssociationIdentifier.FromString("System.WorkflowActivityRecord_UserTask");
        public static readonly AssociationIdentifier WorkflowActivityRecordToUserTaskDefinition = AssociationIdentifier.FromString("System.WorkflowActivityRecord_WorkflowUserTaskDefinition");

        /// <summary>
        /// Kept apart from the user-task enumerations above and placed after the activity record
        /// group, whose State attribute field name it echoes.
        /// </summary>
        public static readonly EnumerationIdentifier WorkflowActivityExecutionStateEnum = EnumerationIdentifier.FromString("System.WorkflowActivityExecutionState");

        /// <summary>
        /// Declared last, with its two attributes right after it, keeping the
        /// entity-before-attribute order that the static initializers depend on.
        /// </summary>
        public static readonly EntityIdentifier WorkflowEvent = EntityIdentifier.FromString("System.WorkflowEvent");
        public static readonly AttributeIdentifier WorkflowEventEventTime = new AttributeIdentifier(WorkflowEvent, "EventTime");
        public static readonly AttributeIdentifier WorkflowEventEventType = new AttributeIdentifier(WorkflowEvent, "EventType");
    }
}
