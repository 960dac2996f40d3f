/*
 * Creates a nanoflow call action for a given nanoflow. It sets the target and fills the parameter
 * mappings through the injected updater. When the nanoflow returns a value, it also gets a result
 * variable name from the injected name generator.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class NanoflowCallActionCreator : MicroflowActionCreator<Nanoflow, NanoflowCallAction>
    {
        private readonly ICallActionParameterMappingUpdater nanoflowCallActionParameterMappingUpdater;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public NanoflowCallActionCreator(ICallActionParameterMappingUpdater updater, 
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.nanoflowCallActionParameterMappingUpdater = updater;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        public override bool CanCreate(MicroflowBase microflowBase, object obj, object selection)
        {
            // Both the target flow and the supplied object must be nanoflows. A nanoflow cannot be
            // placed into a microflow by this creator.
            return microflowBase is Nanoflow && obj is Nanoflow;
        }

        public override NanoflowCallAction CreateAction(ActionActivity container, Nanoflow nanoflow)
        {
            var action = new NanoflowCallAction(container);
            action.NanoflowCall.NanoflowId = nanoflow.Identifier;
            // The mappings are updated after the target id is set, so the updater sees the chosen
            // nanoflow.
            nanoflowCallActionParameterMappingUpdater.Update(action.NanoflowCall);

            // For a void nanoflow, OutputVariableName keeps its empty default.
            if (nanoflow.ReturnType.IsValue)
            {
                action.OutputVariableName = microflowVariableNameGenerator.GenerateVariableNameOrUseConfiguredName(
                    container.GetMicroflow(), nanoflow.ReturnType, nanoflow.ReturnVariableName);
            }

            return action;
        }
    }
}
