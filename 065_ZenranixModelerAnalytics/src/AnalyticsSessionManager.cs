/*
 * Fixes one session ID and one start timestamp at construction, then hands out increasing sequence
 * numbers stamped with both.
 */
using System.Threading;

using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Session;

namespace Zenranix.Modeler.Analytics;

[Service]
public class AnalyticsSessionManager :
	IAnalyticsSessionManager
{
	private readonly string sessionId;
	private readonly long sessionStart;

	private long sequenceNo;

	public AnalyticsSessionManager(
		ISessionIdProvider sessionIdProvider,
		ITimestampProvider timestampProvider
	)
	{
		sessionId = sessionIdProvider.GetSessionId().ToString();
		sessionStart = timestampProvider.Now;
		sequenceNo = 0;
	}

	public AnalyticsOperationSequence GetNextSequence()
	{
		// The interlocked increment gives concurrent callers distinct numbers, and the first call
		// returns 1.
		var currentSequence = Interlocked.Increment(ref sequenceNo);

		return new AnalyticsOperationSequence(sessionId, sessionStart, currentSequence);
	}
}
