using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.DPA
{
    /// <summary>
    /// The high-volume counterpart of DPAAnalyticsEventListener: feeds the events into a 30-second
    /// buffer and sends each non-empty batch, as the request factory lays it out, through the DPA
    /// client. Nothing is sent while DPA is off, nor
    /// while the opt-out is overridden (that override lets only the listed crash and survey events
    /// through).
    /// </summary>
    [Service]
    internal class DPAHighVolumeAnalyticsEventListener : IDPAAnalyticsEventListener
    {
        private readonly IDPAStatusManager dpaStatusManager;
        private readonly TaskCompletionSource<System.Reactive.Unit> taskCompletionSource;
        private readonly Subject<HighVolumeAnalyticsEvent> subject;

        public DPAHighVolumeAnalyticsEventListener(IDPAClient dpaClient, IDPARequestFactory requestFactory, IDPASchedulerProvider schedulerProvider,
            IDPAStatusManager dpaStatusManager)
        {
            this.dpaStatusManager = dpaStatusManager;
            this.taskCompletionSource = new TaskCompletionSource<System.Reactive.Unit>();

            this.subject = new Subject<HighVolumeAnalyticsEvent>();
            this.subject.Buffer(TimeSpan.FromSeconds(30), schedulerProvider.BufferScheduler)
                .Where(x => x.Count > 0)
                .SelectMany(batch => dpaClient.SendAnalytics(JsonConvert.SerializeObject(requestFactory.FromBatch(batch))))
                .Retry()
                .Finally(() => this.taskCompletionSource.SetResult(System.Reactive.Unit.Default))
                .Subscribe();
        }

        public void Notify(HighVolumeAnalyticsEvent analyticsEvent)
        {
            if (!dpaStatusManager.IsDpaEnabled || dpaStatusManager.OverrideDpaOptOut)
                return;

            this.subject.OnNext(analyticsEvent);
        }

        /// <summary>
        /// Completes the buffer, which sends its last batch, and finishes when the
        /// pipeline has terminated.
        /// </summary>
        public Task FlushAsync()
        {
            this.subject.OnCompleted();
            return this.taskCompletionSource.Task;
        }
    }
}
