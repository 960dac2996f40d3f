/*
 * Holds the graph sent for prediction: object items and the flows between them, where each MxFlow
 * links two endpoints by string ids. An MxFlow is either copied from an existing SequenceFlow or
 * made for two given ids with a fresh Guid as its own id. Both constructors mark it as a regular
 * flow.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class MarsMicroflowGraph
    {
        public IEnumerable<MxObjectItem> Objects { get; set; }
        public IEnumerable<IMxFlow> Flows { get; set; }
    }

    public class MxFlow : IMxFlow
    {
        public MxFlow(SequenceFlow sequenceFlow)
        {
            Id = sequenceFlow.ID.ToString();
            OriginId = sequenceFlow.Origin.ID.ToString();
            DestinationId = sequenceFlow.Destination.ID.ToString();
            FlowType = FlowType.RegularFlow;
        }
        
        /// <summary>
        /// Used where no SequenceFlow exists, so each call generates a new random id.
        /// </summary>
        public MxFlow(string originId, string destinationId)
        {
            Id = Guid.NewGuid().ToString();
            OriginId = originId;
            DestinationId = destinationId;
            FlowType = FlowType.RegularFlow;
        }

        public string Id { get; set; }
        public string OriginId { get; set; }
        public string DestinationId { get; set; }
        
        public FlowType FlowType{ get; set; }
    }
}
