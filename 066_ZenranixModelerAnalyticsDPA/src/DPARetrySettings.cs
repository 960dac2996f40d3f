/*
 * Allows five retries with waits that double from one minute, so attempt 1 waits 1 minute and
 * attempt 5 waits 16.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DPARetrySettings : IDPARetrySettings
    {
        public int MaxRetryCount => 5;

        public TimeSpan CalcSleepDuration(int retryAttempt)   
            => TimeSpan.FromMinutes(Math.Pow(2, retryAttempt - 1));
    }
}
