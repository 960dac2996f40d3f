/*
 * Yields a doubling sequence of wait times, each capped at the maximum increment, and stops once
 * the running total of waits exceeds the timeout threshold.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
[Service]
class TaskDelayManager : ITaskDelayManager
{
    public IEnumerable<int> GetWaitTimes(int initialIntervalInMs, int timeoutThresholdInMs, int maxIncrementInMs)
    {
        yield return initialIntervalInMs;
        int newIntervalInMs = initialIntervalInMs;
        int total = initialIntervalInMs;
        // Example (100, 500, 300): yields 100, then 200 and 300; the total reaches 600, so the
        // loop ends.
        while (total <= timeoutThresholdInMs)
        {
            newIntervalInMs = Math.Min(newIntervalInMs * 2, maxIncrementInMs);
            total += newIntervalInMs;
            yield return newIntervalInMs;
        }
    }
}
}
