/*
 * Kinds of document that contain a recommendation's cause location.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics
{
    public enum RecommendationAnalyticsDocumentType
    {
        DomainModel,
        Microflow,
        Page,
        Rule,
        Nanoflow
    }
}
