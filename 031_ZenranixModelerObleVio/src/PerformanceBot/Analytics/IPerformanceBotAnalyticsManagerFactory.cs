/*
 * Returns the analytics manager chosen by the implementing factory.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    public interface IPerformanceBotAnalyticsManagerFactory
    {
        IPerformanceBotAnalyticsManager Create();
    }
}
