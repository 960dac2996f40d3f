/*
 * Two modes for truncating recommendations, named after what the shortened list keeps.
 */
namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public enum RecommendationTruncationMode
    {
        ToSingleGeneric,
        ToTopNWithGeneric,
    }
}
