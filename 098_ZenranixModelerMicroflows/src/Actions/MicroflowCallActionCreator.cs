/*
 * Creates a MicroflowCallAction aimed at a given microflow. It first points the call at the
 * microflow, then updates the parameter mappings, and names the output variable only when the
 * microflow returns a value.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// Creator for <see cref="MicroflowCallAction"/>
/// </summary>
[Service]
internal class MicroflowCallActionCreator : MicroflowActionCreator<Microflow, MicroflowCallAction>, IMicroflowCallActionCreator
{
	private readonly ICallActionParameterMappingUpdater callActionParameterMappingUpdater;

	private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

	public MicroflowCallActionCreator(ICallActionParameterMappingUpdater callActionParameterMappingUpdater, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
	{
		this.callActionParameterMappingUpdater = callActionParameterMappingUpdater;
		this.microflowVariableNameGenerator = microflowVariableNameGenerator;
	}

	public override MicroflowCallAction CreateAction(ActionActivity container, Microflow microflow)
	{
		// The nested initializer sets MicroflowId on the MicroflowCall the constructor already
		// created. The MicroflowCall setter is not called.
		var action = new MicroflowCallAction(container)
		{
			MicroflowCall =
				{
					MicroflowId = microflow.Identifier
				}
		};
		// Runs after the id is assigned, so the mappings are built for the chosen microflow.
		callActionParameterMappingUpdater.Update(action.MicroflowCall);
		// For a void microflow the name stays the default empty string.
		if (microflow.ReturnType.IsValue)
		{
			action.OutputVariableName = microflowVariableNameGenerator.GenerateVariableNameOrUseConfiguredName(container.GetMicroflow(), microflow.ReturnType, microflow.ReturnVariableName);
		}

		return action;
	}
}
