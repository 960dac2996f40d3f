/*
 * Gives out the session id, the session start time and the next sequence number.
 */
namespace Zenranix.Modeler.Analytics
{
    public interface IAnalyticsSessionManager
    {
        AnalyticsOperationSequence GetNextSequence();
    }
}
