/*
 * Defines the microflow action that calls a workflow, and the creator that builds one for a given
 * workflow. The action stores the target as an identifier and resolves it to a document when
 * needed. It checks the required workflow, the context object's type against the workflow's
 * parameter entity, and the output variable name. When a return variable is used, it exposes the
 * started instance as a Workflow-typed variable.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions {
	/// <summary>
	/// Should not include the Workflow inside the Call Workflow microflow activity, instead we should copy the workflowIdentifier inside the Workflow attribute.
	/// </summary>
	[ModelClass("Microflows", "WorkflowCallAction", SdkName = "Microflows$WorkflowCallAction")]
	[UIName("Call workflow")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class WorkflowCallAction : MicroflowAction, IUseVariables, IMaybeVariableSource, IHasUsages {
		/// <summary>
		/// Empty strings mean no context variable or output name has been chosen yet. Check treats
		/// them as missing.
		/// </summary>
		public const string DEFAULT_WORKFLOW_CONTEXT_VARIABLE = "";
		public const bool DEFAULT_USE_RETURN_VARIABLE = true;
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		/// <summary>
		/// Each property is held in an undo-aware store, so changes to it take part in undo.
		/// </summary>
		private readonly UndoAware<WorkflowIdentifier> _workflowId;
		private readonly UndoAware<string> _workflowContextVariable;
		private readonly UndoAware<bool> _useReturnVariable;
		private readonly UndoAware<string> _outputVariableName;

		[ModelProperty("Workflow", RetentionType.Both, SdkName = "workflow", Optional = true)]
		public WorkflowIdentifier WorkflowId {
			get { return _workflowId.Value; }
			set { _workflowId.Value = value; }
		}

		[ModelProperty("WorkflowContextVariable", RetentionType.Both, SdkName = "workflowContextVariable")]
		public string WorkflowContextVariable {
			get { return _workflowContextVariable.Value; }
			set { _workflowContextVariable.Value = value; }
		}

		[ModelProperty("UseReturnVariable", RetentionType.Both, SdkName = "useReturnVariable")]
		public bool UseReturnVariable {
			get { return _useReturnVariable.Value; }
			set { _useReturnVariable.Value = value; }
		}

		[ModelProperty("OutputVariableName", RetentionType.Both, SdkName = "outputVariableName")]
		public string OutputVariableName {
			get { return _outputVariableName.Value; }
			set { _outputVariableName.Value = value; }
		}

		/// <summary>
		/// Reading resolves the stored identifier and gives null when no identifier is set. Writing
		/// stores the workflow's identifier, and null clears it.
		/// </summary>
		public Workflow? Workflow {
			get { return WorkflowId != null ? IdentifierUtil.Resolve(WorkflowId, this) : null; }
			set { WorkflowId = value != null ? value.Identifier : null; }
		}


		/// <summary>
		/// A new action has no workflow and uses a return variable whose name is empty. Until both
		/// are set, Check reports CE1825 and CE0049.
		/// </summary>
		public WorkflowCallAction(ActionActivity container) : base(container) {
			_workflowId = new UndoAware<WorkflowIdentifier>(this, null);
			_workflowContextVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_CONTEXT_VARIABLE);
			_useReturnVariable = new UndoAware<bool>(this, DEFAULT_USE_RETURN_VARIABLE);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		public override string GetCaption() {
			if (WorkflowId != null) {
				// Only the identifier's name is used, so the caption works even when the workflow
				// cannot be resolved.
				return Localizations.I18nWithContext("Call '{0}'", "Microflow activity", WorkflowId.Name);
			} else {
				return base.GetCaption();
			}
		}

		public IEnumerable<Pointer<string>> Variables {
			get {
				// Only the context variable is exposed, through a getter/setter pointer. Callers
				// can therefore read the name and rewrite it in place.
				return new List<Pointer<string>> { PointerUtil.New(() => WorkflowContextVariable, v => WorkflowContextVariable = v) };
			}
		}

		public void CollectUsages(AddUsageCallback addUsage) {
			// The usage is reported even when WorkflowId is null.
			addUsage(this, WorkflowId, "Workflow", null);
		}

		public override void Check(IProblems problems) {
			base.Check(problems);

			if (WorkflowId == null) {
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
			} else {
				// If the identifier does not resolve, the context-object checks are skipped
				// without any error.
				Workflow? workflow = Workflow;
				if (workflow != null) {
					// The context checks run only when the called workflow has a parameter entity.
					// An empty name gives CE1826, and a variable whose type cannot be used as that
					// entity gives CE1827.
					OptionUtil.Do(
						workflow.ParameterEntity,
						entity => {
						var expectedType = DataType.Object(entity);
						if (string.IsNullOrEmpty(WorkflowContextVariable)) {
							problems.AddError(ProblemDescriptions.CE1826__WORKFLOW_CALL__CONTEXT_OBJECT_PROPERTY_REQUIRED).At(this);
						} else if (!GetVariableType(WorkflowContextVariable).CanBeUsedAs(this, expectedType)) {
							problems.AddError(ProblemDescriptions.CE1827__WRONG_CONTEXT_OBJECT_TYPE(entity.FullName)).At(this);
						}
					});
				}
			}
			// This check is independent of the workflow checks above, so it can add a second
			// error.
			if (UseReturnVariable && string.IsNullOrEmpty(OutputVariableName)) {
				problems.AddError(ProblemDescriptions.CE0049__NO_VARIABLE_NAME_SPECIFIED).AtProperty(this, "Variable name");
			}
		}

		/// <summary>
		/// Returns null when no return variable is used. Otherwise it defines a Workflow-typed
		/// variable named by OutputVariableName, through a pointer that can rename it.
		/// </summary>
		public VariableDefinition? Variable {
			get {
				if (!UseReturnVariable) {
					return null;
				}
				return VariableDefinition.New(PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v), WorkflowDataTypes.Workflow);
			}
		}

		public override string GetHelpPageName() {
			return "workflow-call";
		}
	}

	[Service]
	public class WorkflowCallActionCreator : MicroflowActionCreator<Workflow, WorkflowCallAction> {
		public override WorkflowCallAction CreateAction(ActionActivity container, Workflow workflow) {
			WorkflowCallAction action = new WorkflowCallAction(container);
			// The identifier is assigned inside UndoManager.JustDo on the container, not as a
			// plain property set.
			UndoManager.JustDo(container, () => action.WorkflowId = workflow.Identifier);
			return action;
		}
	}
}
