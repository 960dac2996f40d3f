/*
 * Folded decision entry shown as "Other decision". It takes its group from the prototype and
 * inserts a split left for the user to configure.
 */
using System;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal class FoldedExclusiveSplitRecommendation : FoldedMicroflowRecommendation<ExclusiveSplit>
    {
        public FoldedExclusiveSplitRecommendation(MicroflowObjectRecommendation<ExclusiveSplit> prototype)
            : base(prototype)
        {
        }


        public override String Description => "Other decision";
    }
}
