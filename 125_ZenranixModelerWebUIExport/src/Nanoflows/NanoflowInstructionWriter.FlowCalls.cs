namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    using System.Linq;
    using Zenranix.Modeler.JavaActions.Conversions;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Actions;
    using Zenranix.Modeler.Utility;
    using Newtonsoft.Json;

    public partial class NanoflowInstructionWriter
    {
        /// <summary>
        /// Finishes a nanoflow or microflow call that WriteNanoflowCallAction or
        /// WriteMicroflowCallAction started: the arguments by parameter name, in the form of the
        /// nanoflow's optional parameters (name, value, kind), then the output variable when the
        /// call keeps its return value. Closes the instruction object.
        /// </summary>
        private void WriteFlowCallActionConfig<TFlowCall, TFlowType>(IFlowCallAction<TFlowCall, TFlowType> callAction, JsonWriter writer)
            where TFlowCall : IFlowCall<TFlowType> where TFlowType : IMicroflowBase
        {
            var flowCall = callAction.FlowCall;
            var parameters = flowCall.TargetFlow?.GetParameters();

            writer.WriteStartArrayProperty("parameters");
            foreach (var mapping in flowCall.ParameterMappings)
            {
                var name = mapping.ParameterId.Name;
                writer.WriteStartObject();
                writer.WriteProperty("name", name);
                writer.WritePropertyName("value");
                expressionWriter.Write(mapping.Argument, writer);
                // The kind comes from the called flow's parameter; a mapping whose parameter is
                // gone gets none.
                var parameter = parameters?.FirstOrDefault(p => p.Name == name);
                if (parameter != null)
                {
                    writer.WriteProperty("kind", GetFlowVariableKind(parameter.Type.ToMxType()));
                }

                writer.WriteEndObject();
            }

            writer.WriteEndArray();

            if (callAction.HasReturnVariable)
            {
                writer.WriteProperty("outputVar", callAction.VariableName);
            }

            writer.WriteEndObject();
        }
    }
}
