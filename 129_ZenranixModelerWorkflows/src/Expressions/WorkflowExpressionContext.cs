/*
 * Creates the expression contexts for workflow elements, in two forms that differ in which
 * variables are in scope. Both use the element's workflow as the context container. The limited
 * form offers only the workflow context object. The full form also adds the workflow instance and,
 * for elements in a boundary event, a variable for what that event is attached to. Every context
 * shares one static function library, allows long paths and accepts every constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Workflows.Expressions {
	public class WorkflowExpressionContext : ExpressionContext {
		/// <summary>
		/// These are the variable names that expressions use to refer to the values in scope.
		/// </summary>
		public const string CURRENT_TASK_VARIABLE_NAME = "CurrentTask";
		public const string REQUIRED_USER_AMOUNT_VARIABLE_NAME = "RequiredUserAmount";
		public const string SELECTED_OUTCOMES_VARIABLE_NAME = "SelectedOutcomes";
		public const string WORKFLOW_ACTIVITY_RECORD_VARIABLE_NAME = "WorkflowActivityRecord";
		public const string WORKFLOW_CONTEXT_VARIABLE_NAME = "WorkflowContext";
		public const string WORKFLOW_EVENT_VARIABLE_NAME = "WorkflowEvent";
		public const string WORKFLOW_RECORD_VARIABLE_NAME = "WorkflowRecord";
		public const string WORKFLOW_VARIABLE_NAME = "WorkflowInstance";
		public const string BOUNDARY_EVENT_PARENT_TASK = "ParentTask";
		public const string BOUNDARY_EVENT_CALLED_WORKFLOW_INSTANCE = "CalledWorkflowInstance";

		/// <summary>
		/// The scope holds only WorkflowContext, and only when the workflow has a parameter entity.
		/// If there is none, the scope is empty.
		/// </summary>
		public static WorkflowExpressionContext CreateLimitedExpressionContext(IWorkflowElement workflowElement, params DataType[] expectedTypes) {
			Workflow workflow = workflowElement.GetWorkflow();
			IEnumerable<Variable> enumerable = OptionUtil.AsEnumerable(
				OptionUtil.Select<IEntity, Variable>(
					workflow.ParameterEntity,
					entity => new Variable(WORKFLOW_CONTEXT_VARIABLE_NAME, DataType.Object(entity), true, null)));
			return new WorkflowExpressionContext(workflow, enumerable, expectedTypes);
		}

		/// <summary>
		/// WorkflowInstance is always in scope, and WorkflowContext is added when a parameter
		/// entity exists.
		/// </summary>
		public static WorkflowExpressionContext CreateFullExpressionContext(IWorkflowElement workflowElement, params DataType[] expectedTypes) {
			Workflow workflow = workflowElement.GetWorkflow();
			Option<Variable> option = Option.Some(new Variable(WORKFLOW_VARIABLE_NAME, WorkflowDataTypes.Workflow, true, null));
			var none = OptionUtil.Select<IEntity, Variable>(workflow.ParameterEntity, entity => new Variable(WORKFLOW_CONTEXT_VARIABLE_NAME, DataType.Object(entity), true, null));
			
			// The element itself counts if it is a boundary event. Otherwise the first
			// BoundaryEvent from FindAllContaining is used, or null if there is none.
			var boundaryEvent = workflowElement as BoundaryEvent ?? workflowElement.FindAllContaining<BoundaryEvent>().FirstOrDefault();
			var containingBoundaryEvent = boundaryEvent?.Container;
			
			// If the boundary event sits on a user task, ParentTask is added. If it sits on a
			// call-workflow activity, CalledWorkflowInstance is added, unless the element is that
			// activity itself. In every other case nothing is added.
			Option<Variable> option2 = containingBoundaryEvent switch {
				UserTaskActivity _ => Option.Some(new Variable(BOUNDARY_EVENT_PARENT_TASK, WorkflowDataTypes.UserTask, true, null)),
				CallWorkflowActivity _ when !(workflowElement is CallWorkflowActivity) => Option.Some(new Variable(BOUNDARY_EVENT_CALLED_WORKFLOW_INSTANCE, WorkflowDataTypes.Workflow, true, null)),
				_ => Option.None
			};
			Option<Variable>[] source = { option, none, option2 };
			// Absent options are dropped. For example, an element inside a user task's boundary
			// event, in a workflow with a parameter entity, gets three variables.
			return new WorkflowExpressionContext(workflow, OptionUtil.Values(source), expectedTypes);
		}

		/// <summary>
		/// This library is created once and shared by all instances, and its functions are fetched
		/// again on each access.
		/// </summary>
		private static readonly FunctionLibrary functionLibrary = new FunctionLibrary();

		private WorkflowExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes) : base(container, variables, expectedTypes) { }

		public IEnumerable<Variable> ScopeVariables {
			get { return Variables.Values; }
		}

		public override IDictionary<string, IFunctionDefinition<Expr>> Functions {
			get { return functionLibrary.GetFunctions(); }
		}

		public override bool AllowLongPaths {
			get { return true; }
		}

		/// <summary>
		/// No constant is ever reported as a problem in workflow expressions.
		/// </summary>
		public override Option<ProblemDescription> ValidateConstantUsage(IConstant constant) {
			return Option.None;
		}
	}
}
