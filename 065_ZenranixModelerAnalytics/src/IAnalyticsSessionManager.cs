/*
 * Contract for obtaining the next session-stamped operation sequence number.
 */
namespace Zenranix.Modeler.Analytics;

public interface IAnalyticsSessionManager
{
	AnalyticsOperationSequence GetNextSequence();
}
