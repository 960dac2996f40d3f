/*
 * Value type that holds a session id, the session's start time and a sequence number; the session
 * manager fills it in, one new number per call.
 */
namespace Zenranix.Modeler.Analytics
{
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
}
