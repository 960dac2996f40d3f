/*
 * Base for recommendations that act on one sequence flow, holding that flow for subclasses to read
 * or change.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public abstract class MicroflowSequenceFlowRecommendation : MicroflowRecommendation
    {
        protected SequenceFlow SequenceFlow { get; }

        public MicroflowSequenceFlowRecommendation(SequenceFlow sequenceFlow)
        {
            SequenceFlow = sequenceFlow;
        }
    }
}
