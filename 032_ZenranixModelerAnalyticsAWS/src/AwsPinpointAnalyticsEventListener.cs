/*
 * Collects analytics events, groups them into batches of up to five or whatever arrived within 30
 * seconds, and passes each non-empty batch to the Pinpoint proxy. FlushAsync completes the stream
 * and waits until pending sends have finished.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.AWS
{
    [Service]
    public class AwsPinpointAnalyticsEventListener : IAnalyticsEventListener
    {
        readonly Subject<AnalyticsEvent> subject;
        readonly TaskCompletionSource<Unit> taskCompletionSource;

        public AwsPinpointAnalyticsEventListener(IAwsPinpointProxy awsPinpointProxy, ISchedulerProvider schedulerProvider)
        {
            taskCompletionSource = new TaskCompletionSource<Unit>();
            subject = new Subject<AnalyticsEvent>();
            // The scheduler drives the 30-second timer. Timer ticks with nothing queued give empty
            // lists, which are dropped. Retry resubscribes after a failed send so that later
            // events keep flowing. The failed batch is not sent again.
            subject
                .Buffer(TimeSpan.FromSeconds(30), 5, schedulerProvider.BufferScheduler)
                .Where(x => x.Count > 0)
                .SelectMany(awsPinpointProxy.SendEvents)
                .Retry()
                .Finally(() => taskCompletionSource.SetResult(Unit.Default))
                .Subscribe();
        }

        public void Notify(AnalyticsEvent analyticsEvent)
        {
            subject.OnNext(analyticsEvent);
        }

        /// <summary>
        /// Completing the subject makes Buffer emit its partial batch, and Finally runs only after
        /// SelectMany's sends finish. Events passed to Notify after this call are ignored.
        /// </summary>
        public async Task FlushAsync()
        {
            subject.OnCompleted();
            await taskCompletionSource.Task;
        }
    }
}
