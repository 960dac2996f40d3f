/*
 * Split flow for boolean splits, whose case value is the parsed boolean.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal class BooleanSplitFlow : SplitFlow
    {
        public BooleanSplitFlow(SequenceFlow sequenceFlow)
            : base(sequenceFlow, FlowType.BooleanSplitFlow)
        {}

        protected override object CaseValue(SequenceFlow sequenceFlow)
        {
            var value = sequenceFlow.CaseValue.GetStringRepresentation();

            // bool.TryParse accepts true or false in any letter case; any other text, such as
            // (empty), yields null rather than the base class's Empty marker.
            if (bool.TryParse(value, out var valueParsed))
                return valueParsed;

            return null;
        }
    }
}
