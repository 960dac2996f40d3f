/*
 * Describes a plain sequence flow by its id and its endpoint ids, with null properties.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal sealed class RegularFlow : IMxFlow
    {
        private RegularFlow(string id, string originId, string destinationId)
        {
            Id = id;
            OriginId = originId;
            DestinationId = destinationId;
            Properties = null;
        }

        /// <summary>
        /// Copies the sequence flow's own id and the ids of its origin and destination.
        /// </summary>
        public RegularFlow(SequenceFlow sequenceFlow) :
            this(sequenceFlow.ID.ToString(), sequenceFlow.Origin.ID.ToString(), sequenceFlow.Destination.ID.ToString())
        { }
        
        /// <summary>
        /// A flow built from ids alone gets a new GUID on each call, so two flows with the same
        /// endpoints still have different Ids.
        /// </summary>
        public RegularFlow(string originId, string destinationId) : this(Guid.NewGuid().ToString(), originId, destinationId)
        { }

        public string Id { get; }
        public string OriginId { get; set; }
        public string DestinationId { get; set; }
        
        public FlowType FlowType => FlowType.RegularFlow;

        public IDictionary<string, object> Properties { get; }
    }
}
