/*
 * Service that creates nanoflow call actions when a nanoflow is the dropped object inside another
 * nanoflow. CreateAction sets the target id on the new call and lets the injected updater build
 * the call's parameter mappings. For targets returning a value, it also generates an output
 * variable name within the enclosing flow.
 */
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class NanoflowCallActionCreator : IMicroflowActionCreator
	{
		private readonly IFlowCallActionParameterMappingUpdater nanoflowCallActionParameterMappingUpdater;
		private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

		public NanoflowCallActionCreator(IFlowCallActionParameterMappingUpdater updater, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
		{
			nanoflowCallActionParameterMappingUpdater = updater;
			this.microflowVariableNameGenerator = microflowVariableNameGenerator;
		}

		public bool CanCreate(MicroflowBase microflowBase, object obj)
		{
			// Both the host flow and the dropped object must be nanoflows; any other pairing is
			// left to other creators.
			return microflowBase is Nanoflow && obj is Nanoflow;
		}

		public MicroflowAction CreateAction(ActionActivity container, object obj)
		{
			var targetNanoflow = (Nanoflow) obj;

			var action = new NanoflowCallAction(container);
			action.NanoflowCall.NanoflowId = targetNanoflow.Identifier;

			nanoflowCallActionParameterMappingUpdater.Update<NanoflowCall, Nanoflow>(action.NanoflowCall);

			if (targetNanoflow.ReturnType.IsValue)
			{
				// For a void target VariableName stays at its empty default, which Check accepts.
				action.VariableName = microflowVariableNameGenerator.GenerateVariableName(action.GetMicroflow(), targetNanoflow.ReturnType, "");
			}

			return action;
		}
	}
}
