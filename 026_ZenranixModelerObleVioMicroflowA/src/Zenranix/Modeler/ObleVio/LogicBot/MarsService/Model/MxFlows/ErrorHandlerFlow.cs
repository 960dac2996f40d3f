/*
 * Describes an error handler sequence flow by its own id and the ids of its two ends, with no
 * properties.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal class ErrorHandlerFlow : IMxFlow
    {
        public ErrorHandlerFlow(SequenceFlow sequenceFlow)
        {
            // The origin and the destination must both be set, since their IDs are read here.
            Id = sequenceFlow.ID.ToString();

            OriginId = sequenceFlow.Origin.ID.ToString();
            DestinationId = sequenceFlow.Destination.ID.ToString();

            // Properties is left null, not an empty dictionary, unlike split flows.
            Properties = null;
        }
        public string Id { get; }
        public string OriginId { get; set; }
        public string DestinationId { get; set; }
        
        public FlowType FlowType => FlowType.ErrorHandlerFlow;

        public IDictionary<string, object> Properties { get; }
    }
}
