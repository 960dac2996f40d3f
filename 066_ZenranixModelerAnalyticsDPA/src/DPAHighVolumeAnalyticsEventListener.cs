using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.DPA
{
    /// <summary>
    /// The high-volume counterpart of DPAAnalyticsEventListener: feeds the events into a 30-second
    /// buffer and hands each non-empty batch to the DPA proxy. Nothing is sent while DPA is off, nor
    /// while the opt-out is overridden (that override lets only the listed crash and survey events
    /// through).
    /// </summary>
    [Service]
    internal class DPAHighVolumeAnalyticsEventListener : IDPAAnalyticsEventListener
    {
        private readonly IDPAStatusManager dpaStatusManager;
        private readonly TaskCompletionSource<System.Reactive.Unit> taskCompletionSource;
        private readonly Subject<HighVolumeAnalyticsEvent> subject;

        public DPAHighVolumeAnalyticsEventListener(IDPAProxy dpaProxy, IDPASchedulerProvider schedulerProvider,
            IDPAStatusManager dpaStatusManager)
        {
            this.dpaStatusManager = dpaStatusManager;
            this.taskCompletionSource = new TaskCompletionSource<System.Reactive.Unit>();

            this.subject = new Subject<HighVolumeAnalyticsEvent>();
            this.subject.Buffer(TimeSpan.FromSeconds(30), schedulerProvider.BufferScheduler)
                .Where(x => x.Count > 0)
                .SelectMany(dpaProxy.SendEvents)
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
        /// Completes the buffer, which hands its last batch to the proxy, and finishes when the
        /// pipeline has terminated.
        /// </summary>
        public Task FlushAsync()
        {
            this.subject.OnCompleted();
            return this.taskCompletionSource.Task;
        }
    }
}
