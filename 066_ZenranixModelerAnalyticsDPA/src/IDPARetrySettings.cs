/*
 * Gives the retry count and the per-attempt wait for analytics posts.
 */
using System;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPARetrySettings
    {
        int MaxRetryCount { get; }

        TimeSpan CalcSleepDuration(int retry);
    }
}
