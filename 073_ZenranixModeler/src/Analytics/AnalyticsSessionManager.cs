/*
 * Gives each instance one session, made of a new GUID string and the provider's time at
 * construction, and numbers the operations in it. Interlocked.Increment keeps the numbers distinct
 * when calls run at the same time; the count starts at zero, so the first call returns 1, the
 * second 2.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class AnalyticsSessionManager : IAnalyticsSessionManager
    {
        private string sessionId;
        private long sessionStart;
        private long sequenceNo;

        public AnalyticsSessionManager(ITimestampProvider timestampProvider)
        {
            sessionId = Guid.NewGuid().ToString();
            sessionStart = timestampProvider.Now;
            sequenceNo = 0;
        }

        public AnalyticsOperationSequence GetNextSequence()
        {
            return new AnalyticsOperationSequence(sessionId, sessionStart, Interlocked.Increment(ref sequenceNo));
        }
    }
}
