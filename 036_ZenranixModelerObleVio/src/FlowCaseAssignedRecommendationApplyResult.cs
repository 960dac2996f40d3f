/*
 * Apply result whose configurable object is a sequence flow; it adds nothing to the base class.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public class FlowCaseAssignedRecommendationApplyResult : MicroflowRecommendationApplyResult
    {
        public FlowCaseAssignedRecommendationApplyResult(bool needsConfigurationByUser, SequenceFlow sequenceFlow) :
            base(needsConfigurationByUser, sequenceFlow)
        {
        }
    }
}
