/*
 * Holds fixed identifiers for the system module's workflow entities, the associations between
 * them, the workflow administrator module role and two execution queues. Other code can refer to
 * them without repeating the qualified names. Each field is built once when the class is first
 * used and is read-only after that. Entity, association and queue identifiers are parsed from
 * System-prefixed names, while the module role is built from the system module's id.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Projects
{
	public static class WorkflowModuleIdentifiers
	{
		/// <summary>
		/// Several entity fields end in Instance while their qualified names do not; for example,
		/// WorkflowContextInstance parses System.WorkflowContext, so search by the string, not the
		/// field name.
		/// </summary>
		public static readonly EntityIdentifier WorkflowInstance = EntityIdentifier.FromString("System.WorkflowInstance");
		public static readonly EntityIdentifier WorkflowVersion = EntityIdentifier.FromString("System.WorkflowVersion");
		public static readonly EntityIdentifier WorkflowDefinition = EntityIdentifier.FromString("System.WorkflowDefinition");
		public static readonly EntityIdentifier WorkflowContextInstance = EntityIdentifier.FromString("System.WorkflowContext");
		public static readonly EntityIdentifier WorkflowActivityInstance = EntityIdentifier.FromString("System.WorkflowActivity");
		public static readonly EntityIdentifier WorkflowTaskDefinition = EntityIdentifier.FromString("System.WorkflowTaskDefinition");
		public static readonly EntityIdentifier WorkflowTaskInstance = EntityIdentifier.FromString("System.WorkflowTaskInstance");
		public static readonly EntityIdentifier WorkflowUserTaskInstance = EntityIdentifier.FromString("System.WorkflowUserTask");
		public static readonly EntityIdentifier WorkflowSystemTaskInstance = EntityIdentifier.FromString("System.WorkflowSystemTask");

		/// <summary>
		/// These associations share the System.WorkflowInstance_ prefix and link an instance to its
		/// definition, context and current activity.
		/// </summary>
		public static readonly AssociationIdentifier WorkflowInstanceToWorkflowDefinition = AssociationIdentifier.FromString("System.WorkflowInstance_WorkflowDefinition");
		public static readonly AssociationIdentifier WorkflowInstanceToWorkflowContext = AssociationIdentifier.FromString("System.WorkflowInstance_WorkflowContext");
		public static readonly AssociationIdentifier WorkflowInstanceToCurrentActivity = AssociationIdentifier.FromString("System.WorkflowInstance_CurrentActivity");

		/// <summary>
		/// These two names use the TaskInstance_ prefix, not WorkflowTask, even though the field
		/// names say WorkflowTask.
		/// </summary>
		public static readonly AssociationIdentifier WorkflowTaskToWorkflowInstance = AssociationIdentifier.FromString("System.TaskInstance_WorkflowInstance");
		public static readonly AssociationIdentifier WorkflowTaskToWorkflowTaskDefinition = AssociationIdentifier.FromString("System.TaskInstance_TaskDefinition");

		public static readonly AssociationIdentifier WorkflowUserTaskToAssignee = AssociationIdentifier.FromString("System.WorkflowUserTask_Assignee");
		public static readonly AssociationIdentifier WorkflowUserTaskToTargetUsers = AssociationIdentifier.FromString("System.WorkflowUserTask_TargetUsers");
		/// <summary>
		/// This name ends in CurrentWorkflowVersion. WorkflowVersionToWorkflowDefinition below is a
		/// separate association, not this one under another name.
		/// </summary>
		public static readonly AssociationIdentifier WorkflowDefinitionToWorkflowVersion = AssociationIdentifier.FromString("System.WorkflowDefinition_CurrentWorkflowVersion");

		public static readonly AssociationIdentifier WorkflowVersionToWorkflowDefinition = AssociationIdentifier.FromString("System.WorkflowVersion_WorkflowDefinition");
		public static readonly AssociationIdentifier WorkflowVersionToWorkflowTaskDefinition = AssociationIdentifier.FromString("System.WorkflowVersion_TaskDefinition");
		public static readonly AssociationIdentifier WorkflowVersionPreviousVersion = AssociationIdentifier.FromString("System.WorkflowVersion_PreviousVersion");

		public static readonly AssociationIdentifier WorkflowActivityToWorkflowVersion = AssociationIdentifier.FromString("System.WorkflowActivity_WorkflowVersion");
		public static readonly AssociationIdentifier WorkflowActivityPreviousActivity = AssociationIdentifier.FromString("System.WorkflowActivity_PreviousActivity");

		/// <summary>
		/// Unlike the other fields, this is built with a constructor from SystemModule.ModuleId and
		/// a plain role name rather than parsed from a dotted string.
		/// </summary>
		public static readonly ModuleRoleIdentifier WorkflowAdminModuleRoleId = new ModuleRoleIdentifier(SystemModule.ModuleId, "WorkflowAdministrator");


		/// <summary>
		/// Queue names put a hyphenated name after the System. prefix.
		/// </summary>
		public static readonly QueueIdentifier WorkflowQueue = QueueIdentifier.FromString("System.MendixWorkflows-WorkflowExecution");
		public static readonly QueueIdentifier DefaultTaskQueue = QueueIdentifier.FromString("System.MendixWorkflows-DefaultTaskExecution");
	}
}
