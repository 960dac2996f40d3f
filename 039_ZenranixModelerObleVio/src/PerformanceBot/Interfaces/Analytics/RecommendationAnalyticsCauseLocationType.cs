/*
 * Kinds of model element that a recommendation's cause can be attached to.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics
{
    public enum RecommendationAnalyticsCauseLocationType
    {
        Attribute,
        Document,
        DocumentObject,
        Entity,
        MicroflowObject
    }
}
