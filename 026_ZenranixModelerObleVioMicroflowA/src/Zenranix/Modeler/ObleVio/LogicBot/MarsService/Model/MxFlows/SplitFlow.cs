/*
 * Base for flows that leave a split: it copies the ids and stores the case value under the
 * caseValue key, and subclasses decide how that value is computed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal abstract class SplitFlow : IMxFlow
    {
        protected const string EMPTY_VALUE = "Empty";
        
        protected SplitFlow(SequenceFlow sequenceFlow, FlowType flowType)
        {
            Id = sequenceFlow.ID.ToString();

            OriginId = sequenceFlow.Origin.ID.ToString();
            DestinationId = sequenceFlow.Destination.ID.ToString();
            FlowType = flowType;

            // CaseValue is virtual and is called from this constructor, so an override runs before
            // any derived constructor body and must not rely on derived instance fields.
            Properties = new Dictionary<string, object>
            {
                {
                    "caseValue", CaseValue(sequenceFlow)
                }
            };
        }

        public string Id { get; }
        public string OriginId { get; set; }
        public string DestinationId { get; set; }
        
        public FlowType FlowType { get; }

        public IDictionary<string, object> Properties { get; }

        protected virtual object CaseValue(SequenceFlow sequenceFlow)
        {
            var value = sequenceFlow.CaseValue.GetStringRepresentation();

            // The representation (empty) is replaced by the Empty marker; all other values pass
            // through unchanged.
            if (value == "(empty)")
                value = EMPTY_VALUE;

            return value;
        }
    }
}
