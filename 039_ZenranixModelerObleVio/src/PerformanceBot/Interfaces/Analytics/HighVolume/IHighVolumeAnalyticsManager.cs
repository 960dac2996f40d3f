/*
 * Declares a sink for high-volume analytics events, each passed in as a factory delegate rather
 * than as a built event, plus an asynchronous flush of events still waiting to be sent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics.HighVolume
{
    public interface IHighVolumeAnalyticsManager
    {
        void SendEvent([NotNull] Func<IHighVolumeAnalyticsEvent> getAnalyticsEvent);

        void SendEvents([NotNull] Func<IEnumerable<IHighVolumeAnalyticsEvent>> getAnalyticsEvents);

        /// <summary>
        /// Flushes events that are waiting to be sent.
        /// </summary>
        Task FlushEventsAsync();
    }
}
