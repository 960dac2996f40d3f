namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    /// <summary>
    /// How the list of recommendations is cut down for display.
    /// </summary>
    public enum RecommendationTruncationMode
    {
        ToSingleGeneric,
        ToTopNWithGeneric,
        ToTopNUserAndSystemWithGeneric // the exclusive split's groups: top user variables and system values, with the generic entry
    }
}
