/*
 * Holds the project-level workflow settings: the user entity, engine and default task parallelism,
 * and a contained list of workflow event handlers, all undo-aware. Check requires a user entity
 * that specializes the system user entity and checks each handler's microflow event handler.
 * CollectUsages reports only the user-entity reference.
 */
namespace Zenranix.Modeler.Workflows.Settings
{
    using System;
    using System.Collections.Generic;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Settings;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Workflows.Model;

    [ModelClass("Settings", "WorkflowsProjectSettingsPart", SdkName = "Settings$WorkflowsProjectSettingsPart")]
    public sealed class WorkflowsProjectSettingsPart : ProjectSettingsPart, ICheckable, IEventHandlerContainer, IHasUsages
    {
        /// <summary>
        /// The constructor uses these initial values: 5 for engine parallelism and 3 for default
        /// task parallelism.
        /// </summary>
        public const int DEFAULT_WORKFLOW_ENGINE_PARALLELISM = 5;
        public const int DEFAULT_DEFAULT_TASK_PARALLELISM = 3;

        private readonly UndoAware<EntityIdentifier> _userEntityId;
        private readonly UndoAware<int> _workflowEngineParallelism;
        private readonly UndoAware<int> _defaultTaskParallelism;

        /// <summary>
        /// Optional in the model, so it may be null; Check then reports CE1823.
        /// </summary>
        [ModelProperty("UserEntity", RetentionType.Reference, SdkName = "userEntity", Optional = true)]
        public EntityIdentifier UserEntityId
        {
            get => _userEntityId.Value;
            set => _userEntityId.Value = value;
        }

        [ModelProperty("WorkflowEngineParallelism", RetentionType.Value, SdkName = "workflowEngineParallelism")]
        public int WorkflowEngineParallelism
        {
            get => _workflowEngineParallelism.Value;
            set => _workflowEngineParallelism.Value = value;
        }

        [ModelProperty("DefaultTaskParallelism", RetentionType.Value, SdkName = "defaultTaskParallelism")]
        public int DefaultTaskParallelism
        {
            get => _defaultTaskParallelism.Value;
            set => _defaultTaskParallelism.Value = value;
        }

        /// <summary>
        /// The handlers are kept by containment, not by reference.
        /// </summary>
        private readonly UndoAwareList<WorkflowEventHandler> onWorkflowEvent;

        [ModelProperty( "OnWorkflowEvent", RetentionType.Containment, SdkName = "onWorkflowEvent" )]
        public IList<WorkflowEventHandler> OnWorkflowEvent => this.onWorkflowEvent;

        /// <summary>
        /// The older single handlers are plain auto-properties, not undo-aware, and are marked
        /// obsolete; nothing in this class reads them.
        /// </summary>
        [ModelProperty("WorkflowOnStateChangeEvent", RetentionType.Containment)]
        [Obsolete]
        public MicroflowEventHandler OldWorkflowOnStateChangeEvent { get; set; }

        [ModelProperty("UsertaskOnStateChangeEvent", RetentionType.Containment)]
        [Obsolete]
        public MicroflowEventHandler OldUserTaskOnStateChangeEvent { get; set; }

        public void Check(IProblems problems)
        {
            // If no entity resolves, Check reports CE1823. If an entity resolves but is not a
            // specialization of the system user entity, it reports CE1824.
            if (this.UserEntity.TryGetValue(out var userEntity))
            {
                if (!userEntity.IsSpecializationOf(SystemModule.UserId.Resolve(this)))
                {
                    problems.AddError(ProblemDescriptions.CE1824__USER_ENTITY_PROPERTY_SHOULD_BE_SYSTEM_USER).At(this);
                }
            }
            else
            {
                problems.AddError(ProblemDescriptions.CE1823__USER_ENTITY_PROPERTY_REQUIRED).At(this);
            }

            // Each contained handler is checked under the label "Workflow event handler".
            foreach (var handler in this.OnWorkflowEvent)
            {
                handler.MicroflowEventHandler.Check(problems, "Workflow event handler");
            }
        }

        /// <summary>
        /// Empty when the identifier is null or does not resolve; otherwise it wraps the resolved
        /// entity.
        /// </summary>
        public Option<IEntity> UserEntity
        {
            get
            {
                var identifier = this.UserEntityId;
                return Option.From(identifier?.Resolve(this));
            }
        }

        public WorkflowsProjectSettingsPart(IProjectSettings container) : base(container)
        {
            _userEntityId = new UndoAware<EntityIdentifier>(this, null);
            _workflowEngineParallelism = new UndoAware<int>(this, DEFAULT_WORKFLOW_ENGINE_PARALLELISM);
            _defaultTaskParallelism = new UndoAware<int>(this, DEFAULT_DEFAULT_TASK_PARALLELISM);
            // The handler list is owned by this part, matching its containment retention.
            this.onWorkflowEvent = new UndoAwareList<WorkflowEventHandler>(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, this.UserEntityId, "User entity");
        }
    }
}
