/*
 * A user-task event that calls a chosen microflow. The microflow is kept only as an identifier and
 * is resolved against this object when needed. Check requires that the microflow resolves. When
 * the workflow has a context entity, Check also requires exactly two parameters, one taking a user
 * task and one taking that entity, and a Void return type. ParameterMappings is not stored: every
 * read rebuilds it from the current microflow's parameters, binding them to $CurrentTask and
 * $WorkflowContext. CollectUsages reports the microflow reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;

namespace Zenranix.Modeler.Workflows.Model
{
	[ModelClass("Workflows", "MicroflowBasedEvent", SdkName = "Workflows$MicroflowBasedEvent")]
	[UIName("Call microflow")]
	public sealed class MicroflowBasedEvent : UserTaskEvent, IHasUsages
	{
		/// <summary>
		/// Backing value for MicroflowId; the constructor starts it as null, so a new event has no
		/// microflow selected.
		/// </summary>
		private readonly UndoAware<MicroflowIdentifier> _microflowId;

		[ModelProperty("Microflow", RetentionType.Reference, Optional = true, SdkName = "microflow")]
		public MicroflowIdentifier MicroflowId
		{
			get
			{
				return _microflowId.Value;
			}
			set
			{
				_microflowId.Value = value;
			}
		}

		/// <summary>
		/// Gives null when no identifier is set; the setter stores only the microflow's identifier,
		/// and null clears it.
		/// </summary>
		public IMicroflow Microflow
		{
			get
			{
				MicroflowIdentifier microflowId = MicroflowId;
				return (microflowId != null) ? microflowId.Resolve<IMicroflow>(this) : null;
			}
			set
			{
				MicroflowId = (value != null ? value.Identifier : null);
			}
		}

		/// <summary>
		/// Each read calls GetParameterMappings, so the mappings always follow the microflow's
		/// current signature.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.Containment, SdkName = "parameterMappings")]
		private IList<MicroflowCallParameterMapping> ParameterMappings => GetParameterMappings();

		public override void Check(IProblems problems)
		{
			MicroflowIdentifier microflowId = MicroflowId;
			IMicroflow microflow = ((microflowId != null) ? microflowId.Resolve<IMicroflow>(this) : null);
			// Without a resolved microflow only the required-property error is reported, since
			// every later check reads the microflow.
			if (microflow == null)
			{
				problems.AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED("Microflow")).AtProperty(this, "Microflow");
				return;
			}
			// The container is taken as a UserTaskActivity, and its workflow supplies the context
			// entity.
			Workflow workflow = (base.Container as UserTaskActivity).GetWorkflow();
			// With no context entity, both the parameter check and the return-type check are
			// skipped.
			if (workflow.ParameterEntity.IsNone())
			{
				return;
			}
			DataType[] array = new DataType[2]
			{
				WorkflowDataTypes.UserTask,
				DataType.Object(workflow.ParameterEntity.Value)
			};
			List<DataType> microflowParameters = (from x in ((ICallableDocument<IMicroflowParameter>)microflow).GetParameters()
				select ((ICallableDocumentParameter)x).Type).ToList();
			// Each expected type must fit some parameter and the count must be exactly two. For
			// example, (UserTask, Order, Boolean) fails on count 3, and (UserTask, UserTask) fails
			// because the context entity fits neither parameter.
			if (!array.All((DataType expectedType) => microflowParameters.Any((DataType parameterType) => expectedType.CanBeUsedAs(microflow, parameterType))) || microflowParameters.Count != array.Length)
			{
				// The message lists the expected types and the actual parameter types, or "no
				// parameters" when the list is empty.
				problems.AddError(ProblemDescriptions.CE6683__MICROFLOW_SELECTED_FOR_ON_CREATE_EVENT_SHOULD_ACCEPT("s", StringUtil.CommasAnd(array.Select((DataType x) => "'" + x.ToString() + "'"), " and "), microflow.TypeAndName(), (microflowParameters.Count == 0) ? "no parameters" : StringUtil.CommasAnd(microflowParameters.Select((DataType x) => "'" + x.ToString() + "'"), " and "))).AtProperty(this, "Microflow");
			}
			// This check runs whether or not the parameter check failed, so both errors can appear
			// together.
			if (((ICallableDocument)microflow).ReturnType != DataType.Void)
			{
				problems.AddError(ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE("microflow", DataType.Void.ToString())).AtProperty(this, "Microflow");
			}
		}

		/// <summary>
		/// Without a resolved microflow or a workflow context entity the list is empty, and so it
		/// is when a parameter for an expected type is missing, which Check reports. Otherwise the
		/// first parameter fitting each expected type is mapped.
		/// </summary>
		private IList<MicroflowCallParameterMapping> GetParameterMappings()
		{
			return UndoManager.JustDo(this, delegate
			{
				IMicroflow microflow = Microflow;
				Workflow workflow = (base.Container as UserTaskActivity).GetWorkflow();
				if (microflow == null || workflow.ParameterEntity.IsNone())
				{
					return new List<MicroflowCallParameterMapping>();
				}
				IList<IMicroflowParameter> parameters = microflow.GetParameters();
				DomainModels.IEntity parameterEntity = workflow.ParameterEntity.Value;
				// Picks the first parameter the user-task type fits. If one parameter accepts both
				// types, it can be chosen for both mappings.
				IMicroflowParameter parameterUserTask = parameters.FirstOrDefault((IMicroflowParameter x) => WorkflowDataTypes.UserTask.CanBeUsedAs(this, ((ICallableDocumentParameter)x).Type));
				IMicroflowParameter parameterWorkflowContext = parameters.FirstOrDefault((IMicroflowParameter x) => DataType.Object(parameterEntity).CanBeUsedAs(this, ((ICallableDocumentParameter)x).Type));
				// Both parameters must be found, or no mapping is produced at all.
				if (parameterUserTask == null || parameterWorkflowContext == null)
				{
					return new List<MicroflowCallParameterMapping>();
				}
				List<MicroflowCallParameterMapping> list = new List<MicroflowCallParameterMapping>();
				// The user-task mapping always comes before the context mapping.
				list.Add(new MicroflowCallParameterMapping(this)
				{
					ParameterId = (MicroflowParameterIdentifier)parameterUserTask.Identifier,
					Expression = MicroflowExpression.FromString("$CurrentTask")
				});
				list.Add(new MicroflowCallParameterMapping(this)
				{
					ParameterId = (MicroflowParameterIdentifier)parameterWorkflowContext.Identifier,
					Expression = MicroflowExpression.FromString("$WorkflowContext")
				});
				return list;
			});
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the identifier even when it is null, under the property name "Microflow".
			addUsage(this, MicroflowId, "Microflow");
		}

		public MicroflowBasedEvent(WorkflowActivity container) : base(container)
		{
			_microflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
		}
	}
}
