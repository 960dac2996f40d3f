/*
 * Represents a folded, generic sequence-flow recommendation whose description is its group name.
 * Apply assigns no case and reports the flow with a true flag, and MakeGeneric returns the same
 * instance.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class FoldedSequenceFlowRecommendation : MicroflowSequenceFlowRecommendation
    {
        public FoldedSequenceFlowRecommendation(
            SequenceFlow sequenceFlow,
            string recommendationGroup)
            : base(sequenceFlow)
        {
            RecommendationGroup = recommendationGroup;
        }

        public override string Description => RecommendationGroup;

        public override string RecommendationGroup { get; }

        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            // Leaves the flow's case value untouched; the true flag is what sets this result apart
            // from the one returned by a specific case assignment.
            return new FlowCaseAssignedRecommendationApplyResult(true, SequenceFlow);
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            // Already generic, so folding it again gives back this same object.
            return this;
        }
    }
}
