/*
 * Recommends giving a sequence flow a specific case value. Apply writes the stored case onto the
 * flow and reports it with a false flag. MakeGeneric folds it into a
 * FoldedSequenceFlowRecommendation in the same group, whose Apply passes true and assigns no case.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class AssignSequenceFlowCaseRecommendation : MicroflowSequenceFlowRecommendation
    {
        private readonly CaseValue caseValue;

        public override string Description => $"Set condition value to \"{caseValue.GetStringRepresentation()}\"";

        public override string RecommendationGroup => "Set condition";

        public AssignSequenceFlowCaseRecommendation(SequenceFlow sequenceFlow, CaseValue caseValue)
            : base(sequenceFlow)
        {
            this.caseValue = caseValue;
        }

        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            // Mutates the flow held by the base class directly; the suggestion point view is not
            // consulted.
            SequenceFlow.CaseValue = caseValue;
            return new FlowCaseAssignedRecommendationApplyResult(false, SequenceFlow);
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return new FoldedSequenceFlowRecommendation(SequenceFlow, RecommendationGroup);
        }
    }
}
