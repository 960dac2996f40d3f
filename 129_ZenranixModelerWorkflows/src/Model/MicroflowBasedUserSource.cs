/*
 * A user source that lets a microflow choose a user task's assignees. The microflow is stored as
 * an undo-aware identifier and resolved on demand. Check requires that the microflow resolves.
 * When the workflow has a context entity, Check also requires exactly two parameters, one taking
 * the workflow instance and one taking that entity. It also requires a return type of a list of
 * the project's configured user entity or of the System user. ParameterMappings is rebuilt on
 * every read, binding the parameters to $WorkflowInstance and $WorkflowContext. Unlike the
 * user-task event, each mapping is added on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Settings;

namespace Zenranix.Modeler.Workflows.Model
{
	[UIName("Microflow")]
	[ModelClass("Workflows", "MicroflowBasedUserSource", SdkName = "Workflows$MicroflowBasedUserSource")]
	public sealed class MicroflowBasedUserSource : UserSource, IHasUsages
	{
		/// <summary>
		/// Starts as null from the constructor; it is read and written only through MicroflowId.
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
		/// Null when no identifier is set; assigning null clears the identifier.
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
		/// Computed on each read, not stored, so it tracks the microflow's current parameters.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.Containment, SdkName = "parameterMappings")]
		private IList<MicroflowCallParameterMapping> ParameterMappings => GetParameterMappings();

		public override void Check(IProblems problems)
		{
			MicroflowIdentifier microflowId = MicroflowId;
			IMicroflow microflow = ((microflowId != null) ? microflowId.Resolve<IMicroflow>(this) : null);
			// Stops after the required-property error, because the later checks need the resolved
			// microflow.
			if (microflow == null)
			{
				problems.AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED("Microflow")).AtProperty(this, "Microflow");
				return;
			}
			Workflow workflow = GetWorkflow();
			// Without a context entity, neither the parameter check nor the return-type check
			// runs.
			if (workflow.ParameterEntity.IsNone())
			{
				return;
			}
			DataType[] array = new DataType[2]
			{
				WorkflowDataTypes.Workflow,
				DataType.Object(workflow.ParameterEntity.Value)
			};
			List<DataType> microflowParameters = (from x in ((ICallableDocument<IMicroflowParameter>)microflow).GetParameters()
				select ((ICallableDocumentParameter)x).Type).ToList();
			// Passes only when both the Workflow type and the context entity fit some parameter
			// and there are exactly two parameters. For example, (Workflow, Order, Integer) fails
			// on its count of three.
			if (!array.All((DataType expectedType) => microflowParameters.Any((DataType parameterType) => expectedType.CanBeUsedAs(microflow, parameterType))) || microflowParameters.Count != array.Length)
			{
				problems.AddError(ProblemDescriptions.CE6677__MICROFLOW_SELECTED_FOR_ASSIGNING_THIS_USER_TASK_SHOULD_ACCEPT("s", StringUtil.CommasAnd(array.Select((DataType x) => "'" + x.ToString() + "'"), " and "), microflow.TypeAndName(), (microflowParameters.Count == 0) ? "no parameters" : StringUtil.CommasAnd(microflowParameters.Select((DataType x) => "'" + x.ToString() + "'"), " and "))).AtProperty(this, "Microflow");
			}
			// The return-type check runs even when the parameter check has already added an error.
			DataType returnType = ((ICallableDocument)microflow).ReturnType;
			WorkflowsProjectSettingsPart part = GetProject().Settings.GetPart<WorkflowsProjectSettingsPart>();
			// Two list types are accepted. With a custom user entity configured, a list of that
			// entity and a list of System.User both pass.
			if (returnType != DataType.List(part.UserEntityId) && returnType != DataType.List(SystemModule.UserId))
			{
				// When the configured user entity is the System user, both accepted types are the
				// same, so the message names only one.
				if (part.UserEntityId == SystemModule.UserId)
				{
					problems.AddError(ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE("microflow", DataType.List(SystemModule.UserId).ToString())).AtProperty(this, "Microflow");
					return;
				}
				// Otherwise the message names both accepted list types, joined with "or".
				problems.AddError(ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE("microflow", $"{DataType.List(part.UserEntityId)} or {DataType.List(SystemModule.UserId)}")).AtProperty(this, "Microflow");
			}
		}

		/// <summary>
		/// A mapping is added for the first Workflow parameter and the first context-entity
		/// parameter that are found. When Microflow or the workflow's context entity does not resolve,
		/// the list is empty.
		/// </summary>
		private IList<MicroflowCallParameterMapping> GetParameterMappings()
		{
			return UndoManager.JustDo(this, delegate
			{
				IMicroflow microflow = Microflow;
				// Here the workflow comes from the container, while Check uses this object's own
				// GetWorkflow.
				Workflow workflow = base.Container.GetWorkflow();
				if (microflow == null || workflow.ParameterEntity.IsNone())
				{
					return new List<MicroflowCallParameterMapping>();
				}
				IList<IMicroflowParameter> parameters = microflow.GetParameters();
				IEntity parameterEntity = workflow.ParameterEntity.Value;
				// Takes the first parameter the Workflow type fits, and the first one the context
				// entity fits; these can be the same parameter.
				IMicroflowParameter parameterWorkflow = parameters.FirstOrDefault((IMicroflowParameter x) => WorkflowDataTypes.Workflow.CanBeUsedAs(this, ((ICallableDocumentParameter)x).Type));
				IMicroflowParameter parameterWorkflowContext = parameters.FirstOrDefault((IMicroflowParameter x) => DataType.Object(parameterEntity).CanBeUsedAs(this, ((ICallableDocumentParameter)x).Type));
				// Each mapping is added independently. A microflow with only a Workflow parameter
				// gets one mapping, and one with neither parameter gets an empty list.
				List<MicroflowCallParameterMapping> list = new List<MicroflowCallParameterMapping>();
				if (parameterWorkflow != null)
				{
					list.Add(new MicroflowCallParameterMapping(this)
					{
						ParameterId = (MicroflowParameterIdentifier)parameterWorkflow.Identifier,
						Expression = MicroflowExpression.FromString("$WorkflowInstance")
					});
				}
				if (parameterWorkflowContext != null)
				{
					list.Add(new MicroflowCallParameterMapping(this)
					{
						ParameterId = (MicroflowParameterIdentifier)parameterWorkflowContext.Identifier,
						Expression = MicroflowExpression.FromString("$WorkflowContext")
					});
				}
				return list;
			});
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Passes the identifier as it is, null included, under the property name "Microflow".
			addUsage(this, MicroflowId, "Microflow");
		}

		public MicroflowBasedUserSource(WorkflowActivity container) : base(container)
		{
			_microflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
		}
	}
}
