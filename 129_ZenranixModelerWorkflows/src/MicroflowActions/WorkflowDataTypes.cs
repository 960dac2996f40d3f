/*
 * Holds the shared data types for the workflow module's system entities, used to type workflow
 * variables and results. All are single objects except UserTaskOutcomeList, which is a list of
 * outcome entities.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.MicroflowActions {
	public static class WorkflowDataTypes {
		public static readonly DataType Workflow = DataType.Object(WorkflowModuleIdentifiers.Workflow);
		public static readonly DataType WorkflowDefinition = DataType.Object(WorkflowModuleIdentifiers.WorkflowDefinition);
		public static readonly DataType UserTask = DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask);
		/// <summary>
		/// This is the only list type here, typed on the user task outcome entity.
		/// </summary>
		public static readonly DataType UserTaskOutcomeList = DataType.List(WorkflowModuleIdentifiers.WorkflowUserTaskOutcomeEntity);
		public static readonly DataType WorkflowJumpToDetails = DataType.Object(WorkflowModuleIdentifiers.WorkflowJumpToDetails);
		public static readonly DataType WorkflowEvent = DataType.Object(WorkflowModuleIdentifiers.WorkflowEvent);
		public static readonly DataType WorkflowRecord = DataType.Object(WorkflowModuleIdentifiers.WorkflowRecord);
		public static readonly DataType WorkflowActivityRecord = DataType.Object(WorkflowModuleIdentifiers.WorkflowActivityRecord);
	}
}
