/*
 * Builds flow models either from an existing sequence flow or from two endpoint ids alone.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    public interface IMxFlowFactory
    {
        IMxFlow CreateFlow(SequenceFlow sequenceFlow);

        IMxFlow CreateRegularFlow(string originId, string destinationId);
    }
}
