using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	/// <summary>
	/// Action to complete a user task with an outcome.
	/// </summary>
	[UIName("Complete user task"), AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	[Storage.ModelClass("Microflows", "SetTaskOutcomeAction", SdkName = "Microflows$SetTaskOutcomeAction")]
	public sealed class SetTaskOutcomeAction : MicroflowAction, IUseVariables
	{
		/// <summary>
		/// Default value of the <see cref="WorkflowTaskVariable"/> property.
		/// </summary>
		public const string DEFAULT_WORKFLOW_TASK_VARIABLE = "";
		/// <summary>
		/// Default value of the <see cref="OutcomeValue"/> property.
		/// </summary>
		public const string DEFAULT_OUTCOME_VALUE = "";

		/// <summary>
		/// Both settings are held in undo-aware holders so edits can be undone.
		/// </summary>
		private readonly UndoAware<string> _workflowTaskVariable;
		private readonly UndoAware<string> _outcomeValue;

		/// <summary>
		/// Obsolete property, do not use!
		/// </summary>
		[ModelProperty("Outcome", RetentionType.Internal)]
		[Obsolete]
		public UserTaskOutcomeIdentifier OldOutcomeId { get; set; }

		#region IUseVariableBase implementation

		/// <summary>
		/// Returns all variable names used by this action.
		/// </summary>
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// Only the task variable is reported. The outcome value is plain text, not a
				// variable name, so renames leave it alone.
				return string.IsNullOrEmpty(WorkflowTaskVariable)
					? Enumerable.Empty<Pointer<string>>()
					: new List<Pointer<string>>
					{
						PointerUtil.New(() => WorkflowTaskVariable, v => WorkflowTaskVariable = v),
					};
			}
		}

		#endregion

		/// <inheritdoc />
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// The task variable is checked by name first, then by type only when a name is
			// present.
			if (string.IsNullOrEmpty(WorkflowTaskVariable))
			{
				problems.AddError(ProblemDescriptions.CE1832__USER_TASK_PROPERTY_REQUIRED).At(this);
			}
			else if (!GetVariableType(WorkflowTaskVariable).CanBeUsedAs(this, WorkflowDataTypes.UserTask))
			{
				problems.AddError(ProblemDescriptions.CE1833__WRONG_USER_TASK_TYPE(WorkflowDataTypes.UserTask.ToString())).At(this);
			}
			// The outcome check stands apart from the task check, so one run can report both a
			// missing task and a missing outcome.
			if (string.IsNullOrEmpty(OutcomeValue))
			{
				problems.AddError(ProblemDescriptions.CE1830__OUTCOME_PROPERTY_REQUIRED).At(this);
			}
		}
		/// <summary>
		/// Instantiates a new SetTaskOutcomeAction.
		/// </summary>
		public SetTaskOutcomeAction(ActionActivity container)
			: base(container)
		{
			// Both settings start empty, so a new action fails its checks until a task variable
			// and an outcome are set.
			_workflowTaskVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_TASK_VARIABLE, false);
			_outcomeValue = new UndoAware<string>(this, DEFAULT_OUTCOME_VALUE, false);
		}

		/// <summary>
		/// Workflow Task variable
		/// </summary>
		[ModelProperty("WorkflowTaskVariable", RetentionType.Required, SdkName = "workflowTaskVariable")]
		public string WorkflowTaskVariable
		{
			get { return _workflowTaskVariable.Value; }
			set { _workflowTaskVariable.Value = value; }
		}

		/// <summary>
		/// Value of the outcome.
		/// </summary>
		[ModelProperty("OutcomeValue", RetentionType.Required, SdkName = "outcomeValue")]
		public string OutcomeValue
		{
			get { return _outcomeValue.Value; }
			set { _outcomeValue.Value = value; }
		}

		/// <summary>
		/// The user task outcome with the value <see cref="OutcomeValue"/>: the first one in the
		/// app's workflows, or null when none has it. Setting it stores the outcome's value.
		/// </summary>
		public UserTaskOutcome Outcome
		{
			get
			{
				var value = OutcomeValue;
				return string.IsNullOrEmpty(value)
					? null
					: Container.GetProject().GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All, false)
						.SelectMany(workflow => workflow.GetAllStorageObjects<UserTaskOutcome>())
						.FirstOrDefault(outcome => outcome.Value == value);
			}
			set { OutcomeValue = value?.Value ?? DEFAULT_OUTCOME_VALUE; }
		}

		/// <summary>
		/// The user tasks whose on-created event calls the microflow that holds this action (it gets
		/// the new task as $CurrentTask): the tasks this action can complete there.
		/// </summary>
		public IEnumerable<UserTaskActivity> ContextTasks
		{
			get
			{
				var microflow = GetMicroflow();
				return Container.GetProject().GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All, false)
					.SelectMany(workflow => workflow.GetAllStorageObjects<UserTaskActivity>())
					.Where(task => task.OnCreatedEvent is MicroflowBasedEvent onCreated && ReferenceEquals(onCreated.Microflow, microflow));
			}
		}

		#region IHelpPageNameProvider implementation

		/// <summary>
		/// Return the page name(s) that should be used to construct the
		/// fully qualifying URL to the help page for this object.
		/// </summary>
		/// <returns>A string that identifies the context of this object.</returns>
		public override string GetHelpPageName()
		{
			return "complete-user-task";
		}

		#endregion
	}
}
