/*
 * Chooses the flow model for a sequence flow from the kind of element the flow leaves.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    [Service]
    public class MxFlowFactory : IMxFlowFactory
    {
        public IMxFlow CreateFlow(SequenceFlow sequenceFlow)
        {
            // Split cases are tried in the order boolean, enumeration, object; a split with any
            // other condition type falls through to the default, as every non-split origin does.
            switch (sequenceFlow.Origin)
            {
                case ISplit split when split.ConditionType.IsBoolean:
                    return new BooleanSplitFlow(sequenceFlow);

                case ISplit split when split.ConditionType.IsEnumeration:
                    return new EnumerationSplitFlow(sequenceFlow);
                    
                case ISplit split when split.ConditionType.IsObject:
                    return new InheritanceSplitFlow(sequenceFlow);

                default:
                    // Outside those splits, error handler flows get their own model and all other
                    // flows become regular flows.
                    return sequenceFlow.IsErrorHandler() ? new ErrorHandlerFlow(sequenceFlow) : new RegularFlow(sequenceFlow);
            }
        }

        public IMxFlow CreateRegularFlow(string originId, string destinationId) => new RegularFlow(originId, destinationId);
    }
}
