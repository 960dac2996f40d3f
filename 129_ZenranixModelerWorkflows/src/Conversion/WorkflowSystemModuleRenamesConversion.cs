/*
 * One-time conversion that, in non-system projects, moves references to the old System module
 * workflow entities and associations onto the new workflow module identifiers. Four entities and
 * six associations are renamed. The project is postprocessed, usages of all ten old identifiers
 * are collected in one pass, and all renames are then applied to them together.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.Workflows.Conversion
{
	class WorkflowSystemModuleRenamesConversion : IOneTimeConversion
	{
		public string Name { get { return "WorkflowSystemModuleRenamesConversion"; } }

		public void Convert(IProject project, ConversionMode mode)
		{
		    if (project.IsSystemProject)
				return;

			// Postprocessing comes before the usage scan, so the scan sees the postprocessed
			// project.
			project.PostprocessProject();

			// Old names are parsed from their qualified string form, and entities and associations
			// use separate identifier types.
			EntityIdentifier oldWorkflow = EntityIdentifier.FromString("System.Workflow");
			EntityIdentifier oldTask = EntityIdentifier.FromString("System.WorkflowTask");
			EntityIdentifier oldUserTask = EntityIdentifier.FromString("System.UserTask");
			EntityIdentifier oldSystemTask = EntityIdentifier.FromString("System.SystemTask");
			AssociationIdentifier oldWorkflow_WorkflowDefinition = AssociationIdentifier.FromString("System.Workflow_WorkflowDefinition");
			AssociationIdentifier oldWorkflow_WorkflowContext = AssociationIdentifier.FromString("System.Workflow_WorkflowContext");
			AssociationIdentifier oldTask_Workflow = AssociationIdentifier.FromString("System.WorkflowTask_Workflow");
			AssociationIdentifier oldTask_TaskDefinition = AssociationIdentifier.FromString("System.WorkflowTask_TaskDefinition");
			AssociationIdentifier oldUserTask_Assignee = AssociationIdentifier.FromString("System.UserTask_Assignee");
			AssociationIdentifier oldUserTask_TargetUsers = AssociationIdentifier.FromString("System.UserTask_TargetUsers");

			// Each pair maps an old identifier to its replacement. CollectUsagesOfOldNames walks
			// this list in sequence, so the pair order is the order in which usages are gathered.
			var renames = new List<IdentifierRename>
			{
				new IdentifierRename(oldWorkflow, WorkflowModuleIdentifiers.WorkflowInstance),
				new IdentifierRename(oldTask, WorkflowModuleIdentifiers.WorkflowTaskInstance),
				new IdentifierRename(oldUserTask, WorkflowModuleIdentifiers.WorkflowUserTaskInstance),
				new IdentifierRename(oldSystemTask, WorkflowModuleIdentifiers.WorkflowSystemTaskInstance),
				new IdentifierRename(oldWorkflow_WorkflowDefinition, WorkflowModuleIdentifiers.WorkflowInstanceToWorkflowDefinition),
				new IdentifierRename(oldWorkflow_WorkflowContext, WorkflowModuleIdentifiers.WorkflowInstanceToWorkflowContext),
				new IdentifierRename(oldTask_Workflow, WorkflowModuleIdentifiers.WorkflowTaskToWorkflowInstance),
				new IdentifierRename(oldTask_TaskDefinition, WorkflowModuleIdentifiers.WorkflowTaskToWorkflowTaskDefinition),
				new IdentifierRename(oldUserTask_Assignee, WorkflowModuleIdentifiers.WorkflowUserTaskToAssignee),
				new IdentifierRename(oldUserTask_TargetUsers, WorkflowModuleIdentifiers.WorkflowUserTaskToTargetUsers)
			};

			// Usages of every old name are gathered before any rename is applied.
			var oldUsages = project.CollectUsagesOfOldNames(renames);

			Renamer.ApplyRenames(renames, oldUsages);
		}
	}
}
