/*
 * Defines recommendations that act on a sequence flow instead of adding an action. One assigns a
 * concrete case value to the flow, and a folded form stands for a whole group of such choices.
 * AssignSequenceFlowCaseRecommendation.MakeGeneric produces the folded form. The folded form's own
 * MakeGeneric returns itself, so folding twice gives the same object.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public abstract class MicroflowSequenceFlowRecommendation : MicroflowRecommendation
    {
        protected SequenceFlow SequenceFlow { get; }

        public MicroflowSequenceFlowRecommendation(SequenceFlow sequenceFlow)
        {
            SequenceFlow = sequenceFlow;
        }
    }

    public class FoldedSequenceFlowRecommendation : MicroflowSequenceFlowRecommendation
    {
        public FoldedSequenceFlowRecommendation(SequenceFlow sequenceFlow, string recommendationGroup) : base(sequenceFlow)
        {
            RecommendationGroup = recommendationGroup;
        }

        /// <summary>
        /// The folded entry is shown by its group name. For example, it reads "Set condition" when
        /// it was folded from a case assignment.
        /// </summary>
        public override string Description => RecommendationGroup;

        public override string RecommendationGroup { get; }

        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            // Leaves the flow's case value untouched and reports apply as true. The concrete
            // recommendation below instead sets the value itself and reports false.
            return new FlowCaseAssignedRecommendationApplyResult(apply: true, sequenceFlow: SequenceFlow);
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return this;
        }
    }

    public class AssignSequenceFlowCaseRecommendation : MicroflowSequenceFlowRecommendation
    {
        private readonly CaseValue caseValue;

        public override string Description => $"Set condition value to \"{caseValue.GetStringRepresentation()}\"";
        public override string RecommendationGroup => "Set condition";

        public AssignSequenceFlowCaseRecommendation(SequenceFlow sequenceFlow, CaseValue caseValue) : base(sequenceFlow)
        {
            this.caseValue = caseValue;
        }

        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            SequenceFlow.CaseValue = caseValue;
            return new FlowCaseAssignedRecommendationApplyResult(apply: false, sequenceFlow: SequenceFlow);
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return new FoldedSequenceFlowRecommendation(SequenceFlow, RecommendationGroup);
        }
    }
}
