/*
 * Creates a MicroflowCallAction already pointing at a given microflow. It sets the target, then
 * fills the parameter mappings, then names the output variable when the microflow returns a value.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions {
    [Service]
    class MicroflowCallActionCreator : MicroflowActionCreator<Microflow, MicroflowCallAction>, IMicroflowCallActionCreator {
        private readonly IFlowCallActionParameterMappingUpdater flowCallActionParameterMappingUpdater;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;


        public MicroflowCallActionCreator(IFlowCallActionParameterMappingUpdater flowCallActionParameterMappingUpdater, IMicroflowVariableNameGenerator microflowVariableNameGenerator) {
            this.flowCallActionParameterMappingUpdater = flowCallActionParameterMappingUpdater;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        /// <summary>
        /// The microflow id is set before the mapping update, so the updater works against the
        /// chosen target's parameters.
        /// </summary>
        public override MicroflowCallAction CreateAction(ActionActivity container, Microflow microflow) {
            var action = new MicroflowCallAction(container);
            action.MicroflowCall.MicroflowId = microflow.Identifier;
            this.flowCallActionParameterMappingUpdater.Update<MicroflowCall, IMicroflow>(action.MicroflowCall);
            // Void targets keep the default empty variable name. Otherwise the generator proposes
            // a name within the enclosing microflow, starting from that empty default.
            if (microflow.ReturnType.IsValue) {
                action.VariableName = microflowVariableNameGenerator.GenerateVariableName(container.GetMicroflow(), MicroflowCallAction.DEFAULT_OUTPUT_VARIABLE_NAME);
            }
            return action;
        }
    }
}
