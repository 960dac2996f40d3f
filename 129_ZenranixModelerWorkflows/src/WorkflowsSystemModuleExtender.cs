/*
 * Adds the workflow part of the system module's domain model: its entities, two state
 * enumerations, the associations between them, a workflow administrator module role, and the
 * access rules on those entities. Extend is the single entry point, and it calls the private
 * builders in dependency order. Each builder returns the entity it made, and later builders take
 * those entities as arguments for their associations or as the entity they extend. Every change
 * happens inside one delegate given to UndoManager.JustDo. Diagram positions come from static
 * Location fields derived from one base point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Workflows
{
    public class WorkflowsSystemModuleExtender : SystemModuleExtender
    {
        /// <summary>
        /// Runs the whole build for the given project. The project must have a system module,
        /// because every step works on that module's domain model and module security.
        /// </summary>
        public static void Extend(IProject project)
        {
            IModule systemModule = project.GetSystemModule();

            // All entities, enumerations, associations, the role and the rules are created inside
            // this one delegate, so the order of the statements inside it is the order in which
            // the model changes.
            UndoManager.JustDo(systemModule, () =>
            {
                IDomainModel systemDomainModel = systemModule.DomainModel;
                ModuleSecurity systemModuleSecurity = systemModule.ModuleSecurity;

                // The definition and context entities come first because CreateWorkflowEntity
                // links the workflow instance to both of them.
                Entity workflowDefinition = CreateWorkflowDefinitionEntity(systemDomainModel);
                Entity workflowContext = CreateWorkflowContextEntity(systemDomainModel);

                Entity workflowInstance = CreateWorkflowEntity(systemModule, workflowDefinition, workflowContext);

                // The task entity needs the workflow instance for its association. The system and
                // user task builders pass the task entity's Identifier to AddEntity, so they must
                // run after it.
                Entity workflowTaskInstance = CreateWorkflowTaskEntity(systemModule, workflowInstance);
                Entity systemTaskInstance = CreateSystemTaskEntity(systemDomainModel, workflowTaskInstance);
                Entity userTaskInstance = CreateUserTaskEntity(systemDomainModel, workflowTaskInstance);

                // The activity entity associates with both the workflow instance and the task
                // entity, so it is built after both.
                Entity workflowActivityInstance = CreateWorkflowActivityEntity(systemModule, workflowInstance, workflowTaskInstance);

                // The role is added before the access rules below, which refer to it through
                // WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId.
                CreateWorkflowAdministratorRole(systemModuleSecurity);

                // Each of these six entities gets a rule for the workflow admin role. The user
                // task entity does not; it gets the three user task rules further down instead.
                CreateReadonlyAccessRule(workflowDefinition);
                CreateReadonlyAccessRule(workflowContext);
                CreateReadonlyAccessRule(workflowInstance);
                CreateReadonlyAccessRule(workflowTaskInstance);
                CreateReadonlyAccessRule(systemTaskInstance);
                CreateReadonlyAccessRule(workflowActivityInstance);
                // These rules grant write access to selected members. The workflow instance is
                // listed in both groups, so it ends up with two rules.
                CreateWorkflowAdminAccessRule(workflowInstance);
                CreateUserTaskAdminAccessRule(userTaskInstance);
                CreateUserTaskTargetUserAccessRule(userTaskInstance);
                CreateUserTaskAssigneeUserAccessRule(userTaskInstance);
            });
        }

        /// <summary>
        /// Registers a module role whose name is taken from
        /// WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId, the same identifier the access
        /// rules later attach.
        /// </summary>
        private static void CreateWorkflowAdministratorRole(ModuleSecurity moduleSecurity)
        {
            var workflowAdminModuleRole = new ModuleRole(moduleSecurity,
                WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId.Name,
                $"Users with the 'System.WorkflowAdministrator' role can access workflow information, such as running workflows and tasks."
            );
            moduleSecurity.AddModuleRole(workflowAdminModuleRole);
        }

        /// <summary>
        /// Creates the context entity with no attributes of its own; it is only placed on the
        /// diagram.
        /// </summary>
        private static Entity CreateWorkflowContextEntity(IDomainModel systemDomainModel)
        {
            Entity workflowContext = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.WorkflowContextInstance.Name,
                "7b69d5b8-cb94-4ffa-920d-e4d70c6be1e6");
            workflowContext.Location = workflowContextLocation;
            return workflowContext;
        }

        /// <summary>
        /// The definition entity holds three string attributes.
        /// </summary>
        private static Entity CreateWorkflowDefinitionEntity(IDomainModel systemDomainModel)
        {
            Entity workflowDefinition = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.WorkflowDefinition.Name,
                "02d51bf5-6fad-4d53-868d-9366732968c1");
            // A length of 36 matches the standard hyphenated text form of a GUID. Name and
            // Description are created without that limit.
            AddAttribute(workflowDefinition, "ModelGUID", new StringAttributeType(null, 36), "a0c664f6-b514-4150-891e-34583eddeca0");
            AddAttribute(workflowDefinition, "Name", new StringAttributeType(null), "7cb6875c-96eb-45ed-84bb-3758e3c88f97");
            AddAttribute(workflowDefinition, "Description", new StringAttributeType(), "e6dfd920-f812-4e9c-b892-1d42102b4453");
            workflowDefinition.Location = workflowDefinitionLocation;
            return workflowDefinition;
        }

        /// <summary>
        /// Builds the WorkflowState enumeration and the workflow instance entity, then links the
        /// instance to the definition and context entities built earlier.
        /// </summary>
        private static Entity CreateWorkflowEntity(IModule systemModule, Entity workflowDefinition, Entity workflowContext)
        {
            IDomainModel systemDomainModel = systemModule.DomainModel;

            // WorkflowState
            var workflowStateEnumeration = AddEnumeration(systemModule, "WorkflowState");
            // The Paused value is kept in a variable because its Name becomes the default of the
            // State attribute below.
            var pausedEnumerationValue = AddEnumerationValue(workflowStateEnumeration, "Paused");
            // This is the only value here given an extra text argument besides its name.
            AddEnumerationValue(workflowStateEnumeration, "InProgress", "In Progress");
            AddEnumerationValue(workflowStateEnumeration, "Finished");
            AddEnumerationValue(workflowStateEnumeration, "Aborted");

            // System.WorkflowInstance
            Entity workflowInstance = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.WorkflowInstance.Name,
                "0bdec1c4-0500-467e-a6f7-5ad52fda4db4");
            workflowInstance.Location = workflowInstanceLocation;
            AddAttribute(workflowInstance, "WorkflowName", new StringAttributeType(null), "b7f8b69d-bcb2-4d0f-83ee-d3bb7c25d38e");
            AddAttribute(workflowInstance, "StartTime", new DateTimeAttributeType(null), "7dc2e92f-a87b-4c12-a125-6ce279ec7e0f");
            AddAttribute(workflowInstance, "EndTime", new DateTimeAttributeType(null), "867e8b12-690f-491e-8470-2f6c7f81c7f9");
            AddAttribute(workflowInstance, "DueDate", new DateTimeAttributeType(null), "8dcb7132-aec9-4685-a185-4774109f852f");
            // The State attribute is typed by the enumeration's Identifier. SetDefaultValue is
            // chained on the returned attribute with the Paused value's name.
            AddAttribute(workflowInstance, "State", new EnumerationAttributeType(null, workflowStateEnumeration.Identifier), "3ad015a7-e1a8-4d07-a41e-3cab89361c35").SetDefaultValue(pausedEnumerationValue.Name);
            AddAttribute(workflowInstance, "Reason", new StringAttributeType(), "be2e807e-fd69-4ac9-aad6-62464ce87e9c");

            // Workflow_Definition association
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "Workflow_WorkflowDefinition", "e40c96ef-b6e4-47df-87c6-17d16102a4c7", workflowInstance,
                    workflowDefinition, AssociationType.Reference), new Location(50, 100), new Location(50, 0));

            // Workflow_Context_Instance
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "Workflow_WorkflowContext", "97a8df1e-d9ee-41ba-92f4-8b3dc262a32d", workflowInstance, workflowContext,
                    AssociationType.Reference, AssociationOwner.Both), new Location(100, 50), new Location(0, 50));

            // Both associations above point from the workflow instance to the other entity, and
            // only the context association passes AssociationOwner.Both.
            return workflowInstance;
        }

        /// <summary>
        /// Builds the WorkflowActivityState enumeration and the activity entity, and links the
        /// activity to the workflow instance and to the task entity.
        /// </summary>
        private static Entity CreateWorkflowActivityEntity(IModule systemModule, Entity workflowInstance, Entity workflowTaskInstance)
        {
            IDomainModel systemDomainModel = systemModule.DomainModel;
            // This is a second enumeration, separate from WorkflowState. It has Suspended in place
            // of Paused and InProgress, and its default is Started.
            var workflowActivityStateEnumeration = AddEnumeration(systemModule, "WorkflowActivityState");
            EnumerationValue startedEnumerationValue = AddEnumerationValue(workflowActivityStateEnumeration, "Started");
            AddEnumerationValue(workflowActivityStateEnumeration, "Suspended");
            AddEnumerationValue(workflowActivityStateEnumeration, "Finished");
            AddEnumerationValue(workflowActivityStateEnumeration, "Aborted");

            // System.WorkflowActivityInstance
            Entity workflowActivityInstance = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.WorkflowActivityInstance.Name,
                "8ac1e90e-718e-4aba-9942-59820582d7a7");
            workflowActivityInstance.Location = workflowActivityLocation;
            AddAttribute(workflowActivityInstance, "ModelGUID", new StringAttributeType(null, 36), "a6c24a55-ddfd-4de5-97ab-de47975344ab");
            AddAttribute(workflowActivityInstance, "Caption", new StringAttributeType(), "bb8781a0-022c-4595-b92c-c2d5e4ba935c");
            // The State default comes from the Started value captured above, the same way the
            // workflow State attribute gets Paused.
            AddAttribute(workflowActivityInstance, "State", new EnumerationAttributeType(null, workflowActivityStateEnumeration.Identifier),
                "43783f46-4af3-4031-9ee2-3cddcb75709b").SetDefaultValue(startedEnumerationValue.Name);
            AddAttribute(workflowActivityInstance, "Index", new IntegerAttributeType(), "b0988127-52b3-4d81-bef0-8833281f7d82");
            AddAttribute(workflowActivityInstance, "StartTime", new DateTimeAttributeType(), "d75d3e12-a98d-4570-bfb4-4fa5ffc1ba25");
            AddAttribute(workflowActivityInstance, "EndTime", new DateTimeAttributeType(), "8e4dcab8-f365-43da-93b6-e2c7902a8066");
            AddAttribute(workflowActivityInstance, "Error", new StringAttributeType(), "82d93b15-9bcd-4c91-8e5a-ea86c1fe1e07");

            // WorkflowActivityInstance_Workflow
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "WorkflowActivity_Workflow", "6ba49c71-58f8-4365-b8ad-4ee9e91c9fb3",
                    workflowActivityInstance, workflowInstance, AssociationType.Reference), new Location(50, 100), new Location(50, 0));

            // WorkflowActivityInstance_WorkflowTask
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "WorkflowActivity_WorkflowTask", "d54e6b5d-03dd-4ead-9c40-55e25519fa60",
                    workflowActivityInstance, workflowTaskInstance, AssociationType.Reference), new Location(100, 50), new Location(0, 50));

            // Both associations go from the activity to the other entity; each pair of Locations
            // sets the parent connection first and the child connection second.
            return workflowActivityInstance;
        }

        /// <summary>
        /// Builds the task entity that the system and user task entities are created on.
        /// </summary>
        private static Entity CreateWorkflowTaskEntity(IModule systemModule, Entity workflowInstance)
        {
            IDomainModel systemDomainModel = systemModule.DomainModel;

            // System.WorkflowTaskInstance
            Entity workflowTaskInstance = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.WorkflowTaskInstance.Name,
                "7f3cb3af-a16f-4cfd-b738-b2f3a8535ecb");
            // ModelGUID and OutcomeModelGUID use the same 36-character limit as the other
            // ModelGUID attributes.
            AddAttribute(workflowTaskInstance, "Caption", new StringAttributeType(null), "4a4e0076-fbb7-49c2-8e25-c58d5529ad90");
            AddAttribute(workflowTaskInstance, "ModelGUID", new StringAttributeType(null, 36), "0568d345-617b-4836-b87b-2edfb6907519");
            AddAttribute(workflowTaskInstance, "Outcome", new StringAttributeType(null), "3ba80027-4de3-4dfb-b9d3-00cdfd2729db");
            AddAttribute(workflowTaskInstance, "OutcomeModelGUID", new StringAttributeType(null, 36),
                "bc2833b0-782e-4ba8-a9fc-e24e7d68b1c7");
            AddAttribute(workflowTaskInstance, "Error", new StringAttributeType(), "6d387a96-96bc-11ea-bb37-0242ac130002");
            AddAttribute(workflowTaskInstance, "StartTime", new DateTimeAttributeType(),
                "35c600f2-96b6-11ea-bb37-0242ac130002");
            AddAttribute(workflowTaskInstance, "EndTime", new DateTimeAttributeType(),
                "35c604bc-96b6-11ea-bb37-0242ac130002");
            // Unlike the other builders, this one sets the Location after the attributes. The
            // order has no effect here, because the position is only read from a static field.
            workflowTaskInstance.Location = workflowTaskLocation;

            // WorkflowTaskInstance_Workflow
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "WorkflowTask_Workflow", "3947e77c-80c2-11ea-bc55-0242ac130003",
                    workflowTaskInstance, workflowInstance, AssociationType.Reference),
                new Location(50, 100), new Location(100, 50));
            return workflowTaskInstance;
        }

        /// <summary>
        /// Creates the user task entity on top of the task entity and adds two associations to the
        /// system User entity, whose identifier is resolved from this domain model.
        /// </summary>
        private static Entity CreateUserTaskEntity(IDomainModel systemDomainModel, Entity workflowTaskInstance)
        {
            // The extra fourth argument, the task entity's Identifier, is what ties this entity to
            // the task entity.
            Entity userTask = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.UserTaskInstance.Name,
                "8a736dc8-91c1-48fd-bc12-57920ea8f046", workflowTaskInstance.Identifier);

            userTask.Location = userTaskLocation;

            // System.UserTask attributes
            AddAttribute(userTask, "TaskName", new StringAttributeType(), "8771c332-0ea1-4e39-a1c0-684064f557bd");
            AddAttribute(userTask, "TaskDescription", new StringAttributeType(), "d840c288-d30e-48e2-8bee-fcf62ea9902d");
            AddAttribute(userTask, "PageName", new StringAttributeType(null), "f1192d10-79d2-4d89-939a-ef0f0ee516fe");
            AddAttribute(userTask, "DueDate", new DateTimeAttributeType(), "210a92da-d65b-416c-b4c0-82f26ecdf31a");

            // System.UserTask Associations
            var systemUserEntityIdentifier = SystemModule.UserId.Resolve(systemDomainModel);
            // TargetUsers is a ReferenceSet, so one task can point to many users. The Assignee
            // association below uses AddAssociation's default type.
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "UserTask_TargetUsers", "a2383b0d-9ccd-44d6-9491-a01283393297", userTask,
                    systemUserEntityIdentifier, AssociationType.ReferenceSet),
                new Location(20, 0), new Location(20, 100));
            // The connection points use x offsets 20 and 80, so the two lines between the same
            // pair of entities are drawn apart.
            AssignConnectionPointLocation(
                AddAssociation(systemDomainModel, "UserTask_Assignee", "f52506ee-39e6-454c-8a8f-0beab98223b7", userTask,
                    systemUserEntityIdentifier),
                new Location(80, 0), new Location(80, 100));

            return userTask;
        }

        /// <summary>
        /// The system task entity adds no members; it only takes the task entity's Identifier and a
        /// Location.
        /// </summary>
        private static Entity CreateSystemTaskEntity(IDomainModel systemDomainModel, Entity workflowTaskInstance)
        {
            Entity systemTask = AddEntity(systemDomainModel, WorkflowModuleIdentifiers.SystemTaskInstance.Name,
                "4153f6f9-12c8-4327-b48b-76d7d3398d2d", workflowTaskInstance.Identifier);
            systemTask.Location = systemTaskLocation;
            return systemTask;
        }

        // populating access rules

        private static void CreateUserTaskTargetUserAccessRule(Entity userTask)
        {
            // This rule is for users with the system User role, for tasks that they are allowed to
            // pick up.
            var accessRule = new AccessRule(userTask);
            accessRule.AddModuleRoleId(SystemModule.UserModuleRoleId);
            // The rule applies only when Error is empty and the task either has no target users or
            // lists the current user among them. For example, a task with targets A and B matches
            // for A and B only, while a task with no targets matches for every user in the role.
            accessRule.XPathConstraint = XPathConstraint.FromString("[Error = empty and (not(System.UserTask_TargetUsers/System.User) or System.UserTask_TargetUsers='[%CurrentUser%]')]");
            accessRule.UpdateMemberAccesses();
            accessRule.SetAllMemberAccess(MemberAccessRights.ReadOnly);

            // No attributes are writable. Only the Assignee association becomes writable, so a
            // matching user can set the assignee while everything else stays read-only.
            string[] writableAttributes = { };
            var writableAssociations = new[] { "System.UserTask_Assignee" };
            SetReadWriteAccessForMembers(accessRule, writableAttributes, writableAssociations);

            userTask.AddAccessRule(accessRule);
        }

        private static void CreateUserTaskAssigneeUserAccessRule(Entity userTask)
        {
            // This is the counterpart for a user who is already the assignee.
            var accessRule = new AccessRule(userTask);
            accessRule.AddModuleRoleId(SystemModule.UserModuleRoleId);
            // It matches only tasks without an Error whose Assignee is the current user, and it
            // leaves every member read-only.
            accessRule.XPathConstraint =
                XPathConstraint.FromString("[Error = empty and System.UserTask_Assignee='[%CurrentUser%]']");
            accessRule.UpdateMemberAccesses();
            accessRule.SetAllMemberAccess(MemberAccessRights.ReadOnly);

            userTask.AddAccessRule(accessRule);
        }

        private static void CreateUserTaskAdminAccessRule(Entity userTask)
        {
            // Both the workflow admin role and the system Administrator role receive this rule,
            // with no XPath constraint.
            var accessRule = new AccessRule(userTask);
            accessRule.AddModuleRoleId(WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId);
            accessRule.AddModuleRoleId(SystemModule.AdministratorModuleRoleId);
            accessRule.UpdateMemberAccesses();
            accessRule.SetAllMemberAccess(MemberAccessRights.ReadOnly);

            // Member names are fully qualified strings that SetReadWriteAccessForMembers resolves
            // against the rule, so a renamed attribute or association must be renamed here as
            // well.
            var writableAttributes = new[] { "System.UserTask.DueDate" };
            var writableAssociations = new[]
            {
                "System.UserTask_TargetUsers",
                "System.UserTask_Assignee"
            };

            SetReadWriteAccessForMembers(accessRule, writableAttributes, writableAssociations);

            userTask.AddAccessRule(accessRule);
        }

        private static void CreateWorkflowAdminAccessRule(Entity workflowInstance)
        {
            // This rule grants the same two roles write access to three workflow attributes and to
            // no associations.
            var accessRule = new AccessRule(workflowInstance);
            accessRule.AddModuleRoleId(SystemModule.AdministratorModuleRoleId);
            accessRule.AddModuleRoleId(WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId);
            // No SetAllMemberAccess call follows, so every member that is not listed below keeps
            // the rights UpdateMemberAccesses gave it.
            accessRule.UpdateMemberAccesses();

            var writableAttributes = new[]
                                     {
                                         "System.Workflow.DueDate",
                                         "System.Workflow.State",
                                         "System.Workflow.Reason"
                                     };
            // An empty array adds no members, so only the three attributes above are changed.
            var writableAssociations = new string[] { };
            SetReadWriteAccessForMembers(accessRule, writableAttributes, writableAssociations);

            workflowInstance.AddAccessRule(accessRule);
        }

        /// <summary>
        /// Turns named members of an access rule read-write. Attribute names and association names
        /// are resolved against the rule and joined into one sequence. Each resolved member is then
        /// matched to its MemberAccess entry.
        /// </summary>
        private static void SetReadWriteAccessForMembers(AccessRule accessRule, IEnumerable<string> writableAttributes, IEnumerable<string> writableAssociations)
        {
            // Select and Concat are lazy, so the name resolution actually runs inside the foreach
            // below.
            IEnumerable<INamedObject> writableMembers = writableAttributes.Select<string, INamedObject>(x => AttributeIdentifier.FromString(x).Resolve(accessRule)).Concat(
                writableAssociations.Select(x => AssociationIdentifier.FromString(x).Resolve(accessRule)));
            foreach (INamedObject member in writableMembers)
            {
                // Single throws if no entry or more than one entry matches. That is why every
                // caller runs UpdateMemberAccesses first, so MemberAccesses is filled before these
                // lookups.
                var memberAccess = accessRule.MemberAccesses.Single(x => Equals(x.Member, member));
                memberAccess.AccessRights = MemberAccessRights.ReadWrite;
            }
        }

        /// <summary>
        /// Sets where an association line attaches on its parent entity and on its child entity,
        /// both in one call.
        /// </summary>
        private static void AssignConnectionPointLocation(Association association, Location parentConnection, Location childConnection)
        {
            association.ParentConnection = parentConnection;
            association.ChildConnection = childConnection;
        }

        /// <summary>
        /// Creates the base rule for the workflow admin role on one entity. The rule comes from the
        /// inherited CreateAccessRule.
        /// </summary>
        private static void CreateReadonlyAccessRule(Entity entity)
        {
            // Only the role is added here, with no constraint and no per-member changes.
            AccessRule accessRule = CreateAccessRule(entity, false);
            accessRule.AddModuleRoleId(WorkflowModuleIdentifiers.WorkflowAdminModuleRoleId);
            entity.AddAccessRule(accessRule);
        }

        // locations
        private static readonly Location baseLocation = new Location(300, 1700);
        /// <summary>
        /// Static initializers run in textual order, so baseLocation must stay above every field
        /// that is derived from it. If one of these were moved above its source, it would read that
        /// field's default value.
        /// </summary>
        private static readonly Location workflowInstanceLocation = baseLocation + new Location(0, 400);
        private static readonly Location workflowContextLocation = workflowInstanceLocation + new Location(340, 0);
        /// <summary>
        /// The definition is offset from the workflow instance position, not from the base, so
        /// moving the instance moves the definition with it.
        /// </summary>
        private static readonly Location workflowDefinitionLocation = workflowInstanceLocation + new Location(0, 250);
        private static readonly Location workflowActivityLocation = baseLocation + new Location(0, 150);
        private static readonly Location workflowTaskLocation = baseLocation + new Location(340, 150);
        private static readonly Location systemTaskLocation = workflowTaskLocation + new Location(250, 0);
        /// <summary>
        /// The system task and user task are each offset (250, 0) from the previous one in the
        /// chain that starts at the task location, which places them in a row.
        /// </summary>
        private static readonly Location userTaskLocation = systemTaskLocation + new Location(250, 0);
    }
}
