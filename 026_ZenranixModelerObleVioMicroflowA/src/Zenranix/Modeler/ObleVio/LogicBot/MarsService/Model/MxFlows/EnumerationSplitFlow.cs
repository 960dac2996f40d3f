/*
 * Split flow for enumeration splits that hides which enumeration value a case holds.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal class EnumerationSplitFlow : SplitFlow
    {
        public EnumerationSplitFlow(SequenceFlow sequenceFlow)
            : base(sequenceFlow, FlowType.EnumerationSplitFlow)
        {}

        protected override object CaseValue(SequenceFlow sequenceFlow)
        {
            // Every non-empty case collapses to EnumValue, so only empty versus non-empty reaches
            // the model; the base has already turned (empty) into Empty.
            var value = (string) base.CaseValue(sequenceFlow);

            return value == EMPTY_VALUE ? value : "EnumValue";
        }
    }
}
