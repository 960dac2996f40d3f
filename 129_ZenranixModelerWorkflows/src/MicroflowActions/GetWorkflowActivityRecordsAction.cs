/*
 * Defines five workflow-related microflow actions: retrieve activity records, retrieve workflow
 * context, retrieve workflows, lock workflow and notify workflow. Each action keeps its stored
 * properties in UndoAware fields created in its constructor, with defaults, and the public
 * properties read and write through their Value. Four of them expose their input variable name
 * through Variables as a pointer that reads and writes the property, and their output through
 * VariableName and VariableDataType. Check reports an error when required input is missing, or
 * when the input variable's type cannot be used as the expected workflow type.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.MicroflowActions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	[ModelClass("Microflows", "GetWorkflowActivityRecordsAction", SdkName = "Microflows$GetWorkflowActivityRecordsAction"), AllowedFlows(AllowedIn.Microflows), UINameAttribute("Retrieve workflow activity records")]
	public sealed class GetWorkflowActivityRecordsAction : MicroflowAction, IUseVariables, IVariableSource
	{
		/// <summary>
		/// Returns right after reporting an empty WorkflowVariable, so GetVariableType is never
		/// called with an empty name. Otherwise the variable's type must be usable as
		/// WorkflowDataTypes.Workflow.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (string.IsNullOrEmpty(WorkflowVariable))
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
				return;
			}
			var variableType = GetVariableType(WorkflowVariable);
			var right = variableType.CanBeUsedAs(this, WorkflowDataTypes.Workflow);
			if (!right)
			{
				problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
			}
		}

		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// The one pointer reads and writes through WorkflowVariable, so a rename made
				// through the pointer updates the stored property. It is returned even when the
				// name is empty.
				return new[] { PointerUtil.New(() => WorkflowVariable, (v) => WorkflowVariable = v) };
			}
		}

		/// <summary>
		/// Aliases OutputVariableName, which is the name under which this action's result becomes
		/// available.
		/// </summary>
		public string VariableName
		{
			get { return OutputVariableName; }
			set { OutputVariableName = value; }
		}

		public DataType VariableDataType
		{
			// The output type is fixed as a list of workflow activity records, whatever the input
			// variable holds.
			get { return DataType.List(WorkflowModuleIdentifiers.WorkflowActivityRecord); }
		}

		public const string DEFAULT_WORKFLOW_VARIABLE = "";
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
		private readonly UndoAware<string> _workflowVariable;
		private readonly UndoAware<string> _outputVariableName;
		
		public GetWorkflowActivityRecordsAction(ActionActivity container) : base(container)
		{
			_workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("WorkflowVariable", RetentionType.Storage, SdkName = "workflowVariable")]
		public string WorkflowVariable
		{
			get
			{
				return _workflowVariable.Value;
			}

			set
			{
				_workflowVariable.Value = value;
			}
		}

		[ModelProperty("OutputVariableName", RetentionType.Storage, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get
			{
				return _outputVariableName.Value;
			}

			set
			{
				_outputVariableName.Value = value;
			}
		}

		public override string GetHelpPageName()
		{
			return "retrieve-workflow-activity-records";
		}
	}
	[ModelClass("Microflows", "GetWorkflowDataAction", SdkName = "Microflows$GetWorkflowDataAction"), AllowedFlows(AllowedIn.Microflows), UINameAttribute("Retrieve workflow context")]
	public sealed class GetWorkflowDataAction : MicroflowAction, IUseVariables, IVariableSource, IHasUsages
	{
		public Workflow Workflow
		{
			get
			{
				// Resolves the stored identifier against this element and gives null when no
				// identifier is set. The setter keeps only the identifier, and null clears it.
				return (WorkflowId != null) ? WorkflowId.Resolve(this) : null;
			}

			set
			{
				WorkflowId = (value != null) ? value.Identifier : null;
			}
		}

		public override string GetCaption()
		{
			if (WorkflowId == null)
			{
				return base.GetCaption();
			}
			// Uses the identifier's Name directly, so the caption does not need the workflow to
			// resolve.
			return Localizations.I18nWithContext("Retrieve '{0}' context", "Microflow activity", WorkflowId.Name);
		}

		/// <summary>
		/// A missing WorkflowId is reported without returning. A single check can therefore report
		/// both a missing workflow and a missing or mistyped variable.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (WorkflowId == null)
			{
				problems.AddError(ProblemDescriptions.CE1970__WORKFLOW_OBJECT_PROPERTY_REQUIRED).At(this);
			}
			if (string.IsNullOrEmpty(WorkflowVariable))
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
				return;
			}
			var variableType = GetVariableType(WorkflowVariable);
			var right = variableType.CanBeUsedAs(this, WorkflowDataTypes.Workflow);
			if (!right)
			{
				problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
			}
		}

		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				return new[] { PointerUtil.New(() => WorkflowVariable, (v) => WorkflowVariable = v) };
			}
		}

		public string VariableName
		{
			get { return OutputVariableName; }
			set { OutputVariableName = value; }
		}

		public DataType VariableDataType
		{
			get 
			{ 
				// Workflow is resolved on every access. When no workflow resolves, or the workflow
				// has no parameter entity, the output type is Unknown. Otherwise it is an object
				// of that parameter entity.
				if (Workflow != null)
				{
					return Workflow.ParameterEntity.Select(DataType.Object).ValueOrElse(() => DataType.Unknown);
				}
				return DataType.Unknown;
			}
		}

		public const string DEFAULT_WORKFLOW_VARIABLE = "";
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
		private readonly UndoAware<string> _workflowVariable;
		private readonly UndoAware<WorkflowIdentifier?> _workflowId;
		private readonly UndoAware<string> _outputVariableName;
		
		public GetWorkflowDataAction(ActionActivity container) : base(container)
		{
			_workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE);
			_workflowId = new UndoAware<WorkflowIdentifier?>(this, null);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("WorkflowVariable", RetentionType.Storage, SdkName = "workflowVariable")]
		public string WorkflowVariable
		{
			get
			{
				return _workflowVariable.Value;
			}

			set
			{
				_workflowVariable.Value = value;
			}
		}

		/// <summary>
		/// Optional, so a null identifier is a valid stored state; Check reports it as an error.
		/// </summary>
		[ModelProperty("Workflow", RetentionType.Storage, SdkName = "workflow", Optional = true)]
		public WorkflowIdentifier? WorkflowId
		{
			get
			{
				return _workflowId.Value;
			}

			set
			{
				_workflowId.Value = value;
			}
		}

		[ModelProperty("OutputVariableName", RetentionType.Storage, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get
			{
				return _outputVariableName.Value;
			}

			set
			{
				_outputVariableName.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the workflow reference under the "Workflow" property name, and passes it
			// even when it is null.
			addUsage(this, WorkflowId, "Workflow");
		}

		public override string GetHelpPageName()
		{
			return "retrieve-workflow-context";
		}
	}
	[ModelClass("Microflows", "GetWorkflowsAction", SdkName = "Microflows$GetWorkflowsAction"), AllowedFlows(AllowedIn.Microflows), UINameAttribute("Retrieve workflows")]
	public sealed class GetWorkflowsAction : MicroflowAction, IUseVariables, IVariableSource
	{
		/// <summary>
		/// Names the entity of the context variable when that variable's type yields one, and
		/// otherwise falls back to the base caption.
		/// </summary>
		public override string GetCaption()
		{
			var workflowContextEntityId = GetWorkflowContextEntityId();
			if (workflowContextEntityId.HasValue)
			{
				return Localizations.I18nWithContext("Retrieve workflows for {0}", "Microflow activity", workflowContextEntityId.Value.Name);
			}
			return base.GetCaption();
		}

		/// <summary>
		/// Two steps run in order. First the context variable must produce an entity id, and the
		/// method returns if it does not. Then the project's workflows are scanned for one whose
		/// parameter entity matches. For example, if the variable is of entity X and no workflow
		/// takes an X parameter, CE1870 is reported.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);

			var contextEntityId = GetWorkflowContextEntityId();

			if(!contextEntityId.HasValue)
			{
				problems.AddError(ProblemDescriptions.CE1850__WORKFLOW_PARAMETER_IS_REQUIRED).At(this);
				return;
			}

			// ParameterEntity.HasValue is tested before Parameter.EntityId is read, so workflows
			// without a parameter entity are skipped.
			var anyWorkflowUsingThisParameterEntity = Container.GetProject().GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All, false).Any(workflow => workflow.ParameterEntity.HasValue && workflow.Parameter.EntityId.Equals(contextEntityId.Value));

			if (!anyWorkflowUsingThisParameterEntity)
			{
				problems.AddError(ProblemDescriptions.CE1870__WORKFLOW_PARAMETER_IS_NOT_BEING_USED_BY_ANY_WORKFLOW).At(this);
			}
		}
		
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				return new[] { PointerUtil.New(() => WorkflowContextVariableName, (v) => WorkflowContextVariableName = v) };
			}
		}

		public string VariableName
		{
			get { return OutputVariableName; }
			set { OutputVariableName = value; }
		}

		public DataType VariableDataType
		{
			// The output is always a list of workflows.
			get { return DataType.List(WorkflowModuleIdentifiers.Workflow); }
		}

		public const string DEFAULT_WORKFLOW_CONTEXT_VARIABLE_NAME = "";
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		private readonly UndoAware<string> _workflowContextVariableName;
		private readonly UndoAware<string> _outputVariableName;

		/// <summary>
		/// Looks up WorkflowContextVariableName in the container's scope, wraps the result in an
		/// Option and maps it to the entity id of the variable's data type. GetCaption and Check
		/// both rely on it.
		/// </summary>
		private Option<EntityIdentifier> GetWorkflowContextEntityId()
		{
			return Option.From(Container.FindScopeVariable(WorkflowContextVariableName)).Select(workflowContextVariable => workflowContextVariable.DataType.EntityId);
		}

		public GetWorkflowsAction(ActionActivity container) : base(container)
		{
			_workflowContextVariableName = new UndoAware<string>(this, DEFAULT_WORKFLOW_CONTEXT_VARIABLE_NAME);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("WorkflowContextVariableName", RetentionType.Storage, SdkName = "workflowContextVariableName")]
		public string WorkflowContextVariableName
		{
			get
			{
				return _workflowContextVariableName.Value;
			}

			set
			{
				_workflowContextVariableName.Value = value;
			}
		}

		[ModelProperty("OutputVariableName", RetentionType.Storage, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get
			{
				return _outputVariableName.Value;
			}

			set
			{
				_outputVariableName.Value = value;
			}
		}

		public override string GetHelpPageName()
		{
			return "retrieve-workflows";
		}
	}
	[ModelClass("Microflows", "LockWorkflowAction", SdkName = "Microflows$LockWorkflowAction"), AllowedFlows(AllowedIn.Microflows), UINameAttribute("Lock workflow")]
	public sealed class LockWorkflowAction : MicroflowAction, ILockAndUnlockWorkflowAction
	{
		[CanBeNull]
		public Workflow Workflow
		{
			get {
				// Workflow and WorkflowVariable are both views over WorkflowSelection. This getter
				// gives null unless the selection is a name selection with an identifier that is
				// set.
				return (WorkflowSelection is WorkflowDefinitionNameSelection selection && selection.WorkflowId != null) ? selection.WorkflowId.Resolve(this) : null;
			}

			set
			{
				// Replaces the whole selection, so setting a workflow discards any variable
				// selection. Null clears the selection.
				WorkflowSelection = (value != null) ? (WorkflowDefinitionSelection)new WorkflowDefinitionNameSelection(this) { WorkflowId = value.Identifier } : null;
			}
		}

		public string WorkflowVariable
		{
			get
			{
				// Gives "" rather than null when the selection is absent or is a name selection.
				if (WorkflowSelection is WorkflowDefinitionObjectSelection qualifiedSelection)
					return qualifiedSelection.WorkflowDefinitionVariable;
				return "";
			}

			set
			{
				// Replaces the selection with an object selection, which discards any chosen
				// workflow.
				WorkflowSelection = (value != null) ? (WorkflowDefinitionSelection)new WorkflowDefinitionObjectSelection(this) { WorkflowDefinitionVariable = value } : null;
			}
		}
		
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			var typedWorkflowSelection = WorkflowSelection;
			// How "missing" is judged depends on the selection kind. A name selection is missing
			// when its workflow does not resolve, and an object selection when its variable is
			// empty. Any other selection counts as missing only when it is null.
			bool isMissingWorkflowSelection = typedWorkflowSelection is WorkflowDefinitionNameSelection ?
				Workflow == null : 
				typedWorkflowSelection is WorkflowDefinitionObjectSelection ?
					string.IsNullOrEmpty(WorkflowVariable) :
					typedWorkflowSelection == null;
			if (isMissingWorkflowSelection)
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
				return;
			}
			// Only a variable-based selection needs a type check. It is checked against
			// WorkflowDefinition, not Workflow.
			if (typedWorkflowSelection is WorkflowDefinitionObjectSelection)
			{
				var variableType = GetVariableType(WorkflowVariable);
				var right = variableType.CanBeUsedAs(this, WorkflowDataTypes.WorkflowDefinition);
				if (!right) {
						problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.WorkflowDefinition.ToString())).At(this);
				}	
			}
		}

		/// <summary>
		/// Shares the "Workflow" model name but is declared with RetentionType.None, unlike the
		/// stored properties in this class.
		/// </summary>
		[ModelProperty("Workflow", RetentionType.None)]
		public WorkflowIdentifier? OldWorkflowIdentifier { get; set; }

		/// <summary>
		/// PauseAllWorkflows starts as true for a new action.
		/// </summary>
		public const bool DEFAULT_PAUSE_ALL_WORKFLOWS = true;

		private readonly UndoAware<WorkflowDefinitionSelection?> _workflowSelection;
		private readonly UndoAware<bool> _pauseAllWorkflows;

		public LockWorkflowAction(ActionActivity container) : base(container)
		{
			_workflowSelection = new UndoAware<WorkflowDefinitionSelection?>(this, null);
			_pauseAllWorkflows = new UndoAware<bool>(this, DEFAULT_PAUSE_ALL_WORKFLOWS);
		}

		[ModelProperty("WorkflowSelection", RetentionType.Storage, SdkName = "workflowSelection", Optional = true)]
		public WorkflowDefinitionSelection? WorkflowSelection
		{
			get
			{
				return _workflowSelection.Value;
			}

			// After the selection is stored, it is pointed back at this action as its container.
			set
			{
				_workflowSelection.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelProperty("PauseAllWorkflows", RetentionType.Storage, SdkName = "pauseAllWorkflows")]
		public bool PauseAllWorkflows
		{
			get
			{
				return _pauseAllWorkflows.Value;
			}

			set
			{
				_pauseAllWorkflows.Value = value;
			}
		}
		
		public override string GetHelpPageName()
		{
			return "lock-workflow";
		}
	}
	[ModelClass("Microflows", "NotifyWorkflowAction", SdkName = "Microflows$NotifyWorkflowAction"), AllowedFlows(AllowedIn.Microflows), UINameAttribute("Notify workflow")]
	public sealed class NotifyWorkflowAction : MicroflowAction, IVariableSource, IUseVariables, IHasUsages
	{
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// Unlike the other actions, this gives no pointer when the variable name is empty.
				if (!string.IsNullOrEmpty(WorkflowVariable))
				{
					IEnumerable<Pointer<string>> workflowVariable = new List<Pointer<string>>() { PointerUtil.New(() => WorkflowVariable, (v) => WorkflowVariable = v) };
					return workflowVariable;
				}
				return Enumerable.Empty<Pointer<string>>();
			}
		}

		/// <summary>
		/// The missing-variable and missing-activity errors are independent, so both can be
		/// reported together.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (string.IsNullOrEmpty(WorkflowVariable))
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
			} else {
				var variableType = GetVariableType(WorkflowVariable);	
				var right = variableType.CanBeUsedAs(this, WorkflowDataTypes.Workflow);
				if (!right) {
					problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
				}	
			}
			if (ActivityId == null)
			{
				problems.AddError(ProblemDescriptions.CE0166__PROPERTY_REQUIRED("Activity")).At(this);
			}
		}
		
		public string VariableName
		{
			get { return OutputVariableName; }
			set { OutputVariableName = value; }
		}

		public DataType VariableDataType
		{
			// The output is a Boolean.
			get { return DataType.Boolean; }
		}

		public const string DEFAULT_WORKFLOW_VARIABLE = "";
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
		private readonly UndoAware<string> _workflowVariable;
		private readonly UndoAware<WaitForNotificationActivityIdentifier?> _activityId;
		private readonly UndoAware<string> _outputVariableName;

		public NotifyWorkflowAction(ActionActivity container) : base(container)
		{
			_workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE);
			_activityId = new UndoAware<WaitForNotificationActivityIdentifier?>(this, null);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("WorkflowVariable", RetentionType.Storage, SdkName = "workflowVariable")]
		public string WorkflowVariable
		{
			get
			{
				return _workflowVariable.Value;
			}

			set
			{
				_workflowVariable.Value = value;
			}
		}

		[ModelProperty("Activity", RetentionType.Storage, SdkName = "activity", Optional = true)]
		public WaitForNotificationActivityIdentifier? ActivityId
		{
			get
			{
				return _activityId.Value;
			}

			set
			{
				_activityId.Value = value;
			}
		}

		[ModelProperty("OutputVariableName", RetentionType.Storage, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get
			{
				return _outputVariableName.Value;
			}

			set
			{
				_outputVariableName.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the referenced wait-for-notification activity under "Activity", and passes
			// it even when it is null.
			addUsage(this, ActivityId, "Activity");
		}

		public override string GetHelpPageName()
		{
			return "notify-workflow";
		}
	}
}
