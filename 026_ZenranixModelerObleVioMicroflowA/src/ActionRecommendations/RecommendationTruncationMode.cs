namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    /// <summary>
    /// How the list of recommendations is cut down for display.
    /// </summary>
    public enum RecommendationTruncationMode
    {
        ToSingleGeneric,
        ToTopNWithGeneric
    }
}
