/*
 * Extends the system module of a non-system project with the data model and queues that the
 * workflow runtime uses. It creates three new entities: workflow version, workflow activity
 * instance and user task outcome. It also adds attributes to five existing workflow entities and
 * registers two queues. Extend calls the helpers in a fixed order, because each creation helper
 * finds the entities it links to with First, and First throws when no entity matches. The
 * project's workflow settings part supplies only the queue parallelism. Every entity, attribute,
 * association and queue gets a hard-coded GUID string.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows;

/// <summary>
/// Registered as a service, it acts through Extend, the only public method, and the private static
/// helpers it calls.
/// </summary>
[Service]
public class WorkflowRuntimeSystemModuleExtender : SystemModuleExtender, IRuntimeSystemModuleExtender
{
	public void Extend(IProject project, IModule systemModule)
	{
		// System projects are left unchanged, so for them no entities, attributes or queues are
		// added.
		if (!project.IsSystemProject)
		{
			// The settings part is read once here, but only CreateQueues uses it.
			WorkflowsProjectSettingsPart part = project.Settings.GetPart<WorkflowsProjectSettingsPart>();

			// The order of these calls matters. CreateWorkflowActivityEntity looks up
			// WorkflowVersion, so CreateWorkflowVersionEntity must run first.
			// CreateWorkflowActivityUserTaskOutcome looks up WorkflowActivityInstance, so it must
			// follow CreateWorkflowActivityEntity.
			CreateWorkflowVersionEntity(systemModule);
			CreateWorkflowActivityEntity(systemModule);
			CreateWorkflowActivityUserTaskOutcome(systemModule);

			// These calls only add attributes to entities that must already be in the system
			// module's domain model, so none of them needs any entity created above.
			ExtendWorkflowDefinitionEntity(systemModule);
			ExtendWorkflowTaskDefinitionEntity(systemModule);
			ExtendWorkflowInstanceEntity(systemModule);
			ExtendWorkflowUserTaskEntity(systemModule);
			ExtendWorkflowEndedUserTaskEntity(systemModule);

			// Queues come last. They depend only on the module and the settings, not on the
			// entities.
			CreateQueues(systemModule, part);
		}
	}

	private static void ExtendWorkflowInstanceEntity(IModule systemModule)
	{
		// First throws InvalidOperationException if the module has no Workflow entity, which would
		// abort the whole Extend call.
		IEntity existingWorkflowInstance = systemModule.DomainModel.Entities.First(e => e.Identifier == WorkflowModuleIdentifiers.Workflow);
		// The enumeration identifier for PreviousState is built from its qualified name string
		// rather than taken from an enumeration object, as CreateWorkflowActivityEntity does.
		EnumerationIdentifier workflowStateEnum = NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString("System.WorkflowState");

		// add new attributes
		AddAttribute(existingWorkflowInstance, "PreviousState", new EnumerationAttributeType(null, workflowStateEnum), "4c70166c-8ebb-4105-a35a-d1e15a82d925");
		// This is a long attribute named ObjectId with no default value.
		AddAttribute(existingWorkflowInstance, "ObjectId", new LongAttributeType(null), "e8722447-9692-4c59-8a28-153a4f6ebddb");
		// ProcessingState is a string capped at 30 characters. New instances start with the text
		// "Ready", set through SetDefaultValue on the returned attribute.
		AddAttribute(existingWorkflowInstance, "ProcessingState", new StringAttributeType(null, 30), "cbff7155-11df-47da-8619-b8bd72f40604").SetDefaultValue("Ready");
	}

	private static void ExtendWorkflowDefinitionEntity(IModule systemModule)
	{
		// This helper adds a uniquely validated ModelGUID to the existing WorkflowDefinition
		// entity.
		IEntity existingWorkflowDefinition = systemModule.DomainModel.Entities.First(e => e.Identifier == WorkflowModuleIdentifiers.WorkflowDefinition);

		// add new attributes
		var modelGUIDAttr = AddAttribute(existingWorkflowDefinition, "ModelGUID", new StringAttributeType(null, 36), "d61ef304-2773-4336-a146-8997dfccae8a");
		// A unique validation is added on ModelGUID. A length of 36 fits a GUID written as 32 hex
		// digits plus 4 hyphens.
		AddUniqueValidation(existingWorkflowDefinition, modelGUIDAttr);
	}

	private static void ExtendWorkflowTaskDefinitionEntity(IModule systemModule)
	{
		// The user task definition gets its own ModelGUID of length 36, but unlike
		// WorkflowDefinition no unique validation is added.
		IEntity existingWorkflowUserTaskDefinition = systemModule.DomainModel.Entities.First(e => e.Identifier == WorkflowModuleIdentifiers.WorkflowUserTaskDefinition);

		// add new attributes
		AddAttribute(existingWorkflowUserTaskDefinition, "ModelGUID", new StringAttributeType(null, 36), "015434e4-2727-4ee8-aef4-49d17b16afb1");
	}

	private static void ExtendWorkflowUserTaskEntity(IModule systemModule)
	{
		// WorkflowUserTask gets both ProcessingState, defaulting to "Ready" like the workflow
		// instance, and an Error text.
		IEntity existingWorkflowUserTask = systemModule.DomainModel.Entities.First(e => e.Identifier == WorkflowModuleIdentifiers.WorkflowUserTask);

		// add new attributes
		AddAttribute(existingWorkflowUserTask, "ProcessingState", new StringAttributeType(null, 30), "99f67785-67f1-40e0-91dc-6cdec5e2b3e5").SetDefaultValue("Ready");
		// Error is passed a length of 0, the same value used for Caption, DetailsJson and
		// ModelJSON.
		AddAttribute(existingWorkflowUserTask, "Error", new StringAttributeType(null, 0), "90233d09-6c96-487e-a89e-a31f29b81bd1");
	}

	private static void ExtendWorkflowEndedUserTaskEntity(IModule systemModule)
	{
		// The ended user task gets only the Error attribute, not ProcessingState.
		IEntity existingWorkflowUserTask = systemModule.DomainModel.Entities.First(e => e.Identifier == WorkflowModuleIdentifiers.WorkflowEndedUserTask);

		// add new attributes
		AddAttribute(existingWorkflowUserTask, "Error", new StringAttributeType(null, 0), "a0b2a84e-a652-419b-a75e-9e1f7f47bf0d");
	}

	/// <summary>
	/// This helper builds the activity state enumeration and the WorkflowActivityInstance entity.
	/// It links the entity to the workflow instance, user task, workflow version, user and previous
	/// activities, which requires those entities to exist.
	/// </summary>
	private static void CreateWorkflowActivityEntity(IModule systemModule)
	{
		var workflowInstanceEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.Workflow);
		var workflowUserTaskEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.WorkflowUserTask);
		var workflowVersionEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.WorkflowVersion);
		var userEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.User);
		var domainModel = systemModule.DomainModel;

		// The enumeration gets six values, and only the first one, Started, is kept because State
		// uses it as its default.
		Enumeration workflowActivityState = AddEnumeration(systemModule, "WorkflowActivityState");
		var started = AddEnumerationValue(workflowActivityState, "Started");
		AddEnumerationValue(workflowActivityState, "Suspended");
		AddEnumerationValue(workflowActivityState, "Finished");
		AddEnumerationValue(workflowActivityState, "Replaced");
		AddEnumerationValue(workflowActivityState, "Aborted");
		AddEnumerationValue(workflowActivityState, "Failed");

		var entity = AddEntity(domainModel, WorkflowModuleIdentifiers.WorkflowActivityInstance.Name, "a5952592-bb2c-4798-9805-f9ff91ad97de");
		AddAttribute(entity, "ModelGUID", new StringAttributeType(null, 36), "941e921b-8935-402e-9d93-7894c5cc9164");
		AddAttribute(entity, "ActivityGUID", new StringAttributeType(null, 36), "11384083-d925-4b16-a625-60af27227bb4");
		AddAttribute(entity, "Caption", new StringAttributeType(null, 0), "3236d0ea-2456-447a-b2ff-fc3b10a6ddb2");
		AddAttribute(entity, "DetailsJson", new StringAttributeType(null, 0), "f3e0983a-dbe5-4287-af2d-9f455e847851");
		// The default comes from started.Name rather than a literal, so it always names a value
		// that was added to the enumeration above.
		AddAttribute(entity, "State", new EnumerationAttributeType(null, workflowActivityState.Identifier), "b0f8b9bd-f006-43a3-9c9f-edb70cd1642c").SetDefaultValue(started.Name);
		AddAttribute(entity, "StartTime", new DateTimeAttributeType(null), "1c9a62fd-2e39-4fd3-92a4-748940ae67ba");
		AddAttribute(entity, "EndTime", new DateTimeAttributeType(null), "dc169e92-887a-4fc5-a21e-51d99b41314b");
		AddAttribute(entity, "ActionTime", new DateTimeAttributeType(null), "431cc58a-fc36-427b-82e5-0751fc5fce22");
		AddAttribute(entity, "Reason", new StringAttributeType(null, 0), "3b8d6bea-dfb5-497b-b2ad-c423efbd66eb");
		AddAttribute(entity, "ActivityHash", new StringAttributeType(null), "84cfff18-42dc-4442-b783-3ca923fcde81");
		// Boolean defaults are given as the string "false", just as string defaults are given as
		// text.
		AddAttribute(entity, "IsDerivedActivity", new BooleanAttributeType(null), "cace349b-8e30-437e-95df-c4fd4225490d").SetDefaultValue("false");
		AddAttribute(entity, "Outcome", new StringAttributeType(null), "a23daff4-8363-47ea-862f-4c85a29929a2");
		AddAttribute(entity, "OutcomeModelGUID", new StringAttributeType(null, 36), "c39dca31-4f4a-4e52-a633-aa7840fd0894");
		// The whole delete behavior is replaced, setting DeleteMeButKeepReferences on both the
		// parent and the child side.
		AddAssociation(domainModel, "WorkflowActivity_Workflow", "ef863cc9-2d20-4a74-af65-0320a76b6a10", entity, workflowInstanceEntity, AssociationType.Reference, AssociationOwner.Default).DeleteBehavior = new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, true);
		AddAssociation(domainModel, "WorkflowActivity_WorkflowUserTask", "aaebf783-447c-4386-ba25-969132aa6f7c", entity, workflowUserTaskEntity, AssociationType.Reference, AssociationOwner.Default);
		// This is a self-association of the ReferenceSet type, so one activity can point to
		// several previous activities.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityPreviousActivity.Name, "8d8c8ffc-08d6-4dc5-88f6-5b344763d948", entity, entity, AssociationType.ReferenceSet, AssociationOwner.Default);
		// Here the workflow instance is the first entity passed and the activity the second, the
		// reverse of WorkflowActivity_Workflow. It is a ReferenceSet, so a workflow can hold
		// several current activities.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowToCurrentActivity.Name, "58aa640e-8db7-479b-9f91-2425b009ee06", workflowInstanceEntity, entity, AssociationType.ReferenceSet, AssociationOwner.Default);
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityToWorkflowVersion.Name, "2e5166f9-7430-4265-8465-f7405d6fe1e9", entity, workflowVersionEntity, AssociationType.Reference, AssociationOwner.Default);
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityToSystemUser.Name, "63446029-b863-4c07-ab91-22219be89b70", entity, userEntity, AssociationType.Reference, AssociationOwner.Default);
		// This is a second reference from the activity to the workflow instance entity, kept
		// separate from WorkflowActivity_Workflow under its own identifier.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityToSubWorkflow.Name, "5c89ec5d-0378-4afd-afd4-0e7a9fde45a9", entity, workflowInstanceEntity, AssociationType.Reference, AssociationOwner.Default);
	}

	private static void CreateWorkflowActivityUserTaskOutcome(IModule systemModule)
	{
		// WorkflowActivityInstance exists here only because CreateWorkflowActivityEntity ran
		// first, so reversing the order in Extend makes this First throw.
		var workflowActivityInstanceEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.WorkflowActivityInstance);
		var userEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.User);
		var domainModel = systemModule.DomainModel;

		var entity = AddEntity(domainModel, WorkflowModuleIdentifiers.WorkflowActivityUserTaskOutcome.Name, "1ebda4ad-6e00-4b19-8b95-6b6261beb937");
		// An outcome is text of up to 200 characters, stored with a time and linked to an activity
		// and a user.
		AddAttribute(entity, "Outcome", new StringAttributeType(null, 200), "f854eb95-236e-4c3f-af60-0d72c0cbf27b");
		AddAttribute(entity, "Time", new DateTimeAttributeType(null), "9c9b1db9-e8ff-4192-b11d-4127162aa51a");
		// Only the child side of the existing delete behavior is changed, whereas the workflow
		// association above replaces both sides.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityUserTaskOutcomeToWorkflowActivity.Name, "9ce50251-ec5a-46d0-ba7e-cb91876078f0", entity, workflowActivityInstanceEntity, AssociationType.Reference, AssociationOwner.Default).DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteMeButKeepReferences;
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowActivityUserTaskOutcomeToUser.Name, "69f85619-f30b-427c-adb1-7be7ce8cc3dd", entity, userEntity, AssociationType.Reference, AssociationOwner.Default);
	}

	private static void CreateWorkflowVersionEntity(IModule systemModule)
	{
		var domainModel = systemModule.DomainModel;

		// Both definition entities must already exist in the system module, because this helper
		// runs first and creates nothing they depend on.
		var workflowDefinitionEntity = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.WorkflowDefinition);
		var workflowUserTaskDefinition = systemModule.DomainModel.Entities.First(x => x.Identifier == WorkflowModuleIdentifiers.WorkflowUserTaskDefinition);

		var entity = AddEntity(domainModel, WorkflowModuleIdentifiers.WorkflowVersion.Name, "30834a21-e81c-4cbf-a10b-5f60f5fddc82");
		// VersionHash and ModelJSON hold a version's hash text and model text.
		AddAttribute(entity, "VersionHash", new StringAttributeType(null), "ee842048-ff1d-4ea4-80b3-2d1123437d5f");
		AddAttribute(entity, "ModelJSON", new StringAttributeType(null, 0), "2c5449d3-09f4-463f-8a99-439c6cb74fed");
		// The version-to-task-definition association is a ReferenceSet, so one version can link
		// many user task definitions.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowVersionToWorkflowDefinition.Name, "c063e3e7-a440-47f0-8065-6fac7c723690", entity, workflowDefinitionEntity, AssociationType.Reference, AssociationOwner.Default);
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowVersionToWorkflowTaskDefinition.Name, "3348e396-6643-4a5b-bcb1-a939cdcdf435", entity, workflowUserTaskDefinition, AssociationType.ReferenceSet, AssociationOwner.Default);
		// This is a self-reference from a version to a single previous version.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowVersionPreviousVersion.Name, "61a2af90-0720-41a0-bea9-8a3d60de71d0", entity, entity, AssociationType.Reference, AssociationOwner.Default);
		// This association points from the definition to a version, the opposite direction of
		// WorkflowVersionToWorkflowDefinition, and is a Reference, so a definition links to at
		// most one version.
		AddAssociation(domainModel, WorkflowModuleIdentifiers.WorkflowDefinitionToWorkflowVersion.Name, "2b065cdd-3d2c-4517-9727-ced57d97fd03", workflowDefinitionEntity, entity, AssociationType.Reference, AssociationOwner.Default);
	}

	private static void CreateQueues(IModule systemModule, WorkflowsProjectSettingsPart workflowProjectSettings)
	{
		// The queues take the parallelism settings of the workflow project settings.
		Queue workflowQueue = new Queue(systemModule, WorkflowModuleIdentifiers.WorkflowQueue.Name);
		// The BasicQueueConfig is built with the queue it belongs to and then assigned back to
		// that queue's Config.
		workflowQueue.Config = new BasicQueueConfig(workflowQueue)
		{
			Parallelism = workflowProjectSettings.WorkflowEngineParallelism
		};

		// The default task queue is set up the same way, but takes its parallelism from
		// DefaultTaskParallelism instead of WorkflowEngineParallelism.
		Queue defaultTaskQueue = new Queue(systemModule, WorkflowModuleIdentifiers.DefaultTaskQueue.Name);
		defaultTaskQueue.Config = new BasicQueueConfig(defaultTaskQueue)
		{
			Parallelism = workflowProjectSettings.DefaultTaskParallelism
		};

		// Both queue IDs are set to constant GUIDs before the queues are added to the module.
		workflowQueue.ID = Guid.Parse("cc8b48dd-2c7e-4aa0-a614-3c683349cb72");
		defaultTaskQueue.ID = Guid.Parse("9d554d4e-7cf8-4a35-9504-a9f600f28e41");

		// Each queue is added to the system module as a document with both flags set to false.
		systemModule.AddDocument(workflowQueue, false, false);
		systemModule.AddDocument(defaultTaskQueue, false, false);
	}
}
