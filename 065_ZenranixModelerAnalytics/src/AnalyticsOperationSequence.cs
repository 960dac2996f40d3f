/*
 * An immutable triple of session ID, session start time and a per-session operation sequence
 * number.
 */
namespace Zenranix.Modeler.Analytics;

public struct AnalyticsOperationSequence
{
	public AnalyticsOperationSequence(string sessionId, long sessionStart, long sequence)
	{
		SessionId = sessionId;
		SessionStart = sessionStart;
		Sequence = sequence;
	}

	public string SessionId { get; }
	public long SessionStart { get; }
	public long Sequence { get; }
}
