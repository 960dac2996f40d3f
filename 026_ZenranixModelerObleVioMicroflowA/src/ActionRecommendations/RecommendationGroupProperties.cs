/*
 * Describes how a recommendation group is truncated, through a truncation mode and a maximum size
 * that default to ToSingleGeneric and 5.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class RecommendationGroupProperties
    {
        public RecommendationTruncationMode TruncationMode { get; }
        public int MaximumSize { get; }

        public RecommendationGroupProperties(
            RecommendationTruncationMode truncationMode = RecommendationTruncationMode.ToSingleGeneric,
            int maximumSize = 5)
        {
            TruncationMode = truncationMode;
            MaximumSize = maximumSize;
        }

        public virtual bool AlwaysHasGenericRecommendation
        {
            // True only for ToTopNWithGeneric; subclasses may override it.
            get { return TruncationMode == RecommendationTruncationMode.ToTopNWithGeneric; }
        }
    }
}
