/*
 * Generic decision entry with the fixed label "Other decision" and the prototype's group. It
 * inserts a split without setting any condition and reports that user input is needed.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    internal class FoldedExclusiveSplitRecommendation : FoldedMicroflowRecommendation<ExclusiveSplit>
    {
        public FoldedExclusiveSplitRecommendation(MicroflowObjectRecommendation<ExclusiveSplit> prototype) :
            base(prototype)
        {
        }

        public override string Description => "Other decision";
    }
}
