/*
 * Recommendation settings for exclusive splits: ToTopNUserAndSystemWithGeneric truncation with
 * size 5, a generic recommendation always present, and at most two user variables.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public sealed class ExclusiveSplitRecommendationGroupProperties : RecommendationGroupProperties
    {
        public int MaximumSizeOfUserVariables => 2;

        public override bool AlwaysHasGenericRecommendation => true;

        public ExclusiveSplitRecommendationGroupProperties()
            : base(RecommendationTruncationMode.ToTopNUserAndSystemWithGeneric, 5) { }
    }
}
