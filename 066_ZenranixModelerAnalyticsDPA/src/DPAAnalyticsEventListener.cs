/*
 * Receives analytics events, filters them by the enabled state and the opt-out override, and
 * pushes the accepted ones into an Rx subject. The constructor wires that subject into a pipeline.
 * The pipeline groups events into 30-second batches, drops empty batches and hands each batch to
 * the event sender, resubscribing to the subject if an error reaches Retry. FlushAsync completes
 * the subject, and the task it returns finishes when the pipeline's Finally runs.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    internal class DPAAnalyticsEventListener : IAnalyticsEventListener
    {
        /// <summary>
        /// While the sender reports this many requests or more in flight, new events are dropped
        /// rather than queued.
        /// </summary>
        private const int MAX_ACTIVE_REQUESTS = 50;
        /// <summary>
        /// When the opt-out override is on, only these event types get through; HashSet's default
        /// comparer makes the match case-sensitive.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> whitelistedEvents = new System.Collections.Generic.HashSet<string>
        {
            "OOPS_CRASH", "SURVEY_POPUP_SUBMITTED"
        };

        private readonly IDPAStatusManager dpaStatusManager;
        private readonly IDpaEventSender dpaEventSender;
        private readonly ILogger logger;
        /// <summary>
        /// Completed by the pipeline's Finally; FlushAsync hands out its task.
        /// </summary>
        private readonly TaskCompletionSource<System.Reactive.Unit> taskCompletionSource;
        private readonly Subject<AnalyticsEvent> subject;

        public DPAAnalyticsEventListener(IDpaEventSender dpaEventSender, IDPASchedulerProvider schedulerProvider,
            IDPAStatusManager dpaStatusManager, ILogManager logManager)
        {
            this.dpaStatusManager = dpaStatusManager;
            this.dpaEventSender = dpaEventSender;
            this.logger = logManager.GetCurrentClassLogger();
            this.taskCompletionSource = new TaskCompletionSource<System.Reactive.Unit>();

            this.subject = new Subject<AnalyticsEvent>();
            // Buffer emits a list every 30 seconds on the injected scheduler, including empty
            // lists, which Where removes. SelectMany starts one send per batch without waiting for
            // earlier sends to finish.
            this.subject.Buffer(TimeSpan.FromSeconds(30), schedulerProvider.BufferScheduler)
                .Where(x => x.Count > 0)
                .SelectMany(dpaEventSender.SendEvents)
                .Retry()
                .Finally(() =>
                {
                    this.taskCompletionSource.SetResult(System.Reactive.Unit.Default);
                })
                .Subscribe();
        }

        public void Notify(AnalyticsEvent analyticsEvent)
        {
            if (!dpaStatusManager.IsDpaEnabled)
                return;

            // IsDpaEnabled is also true when only the override is on, so this second check narrows
            // that case. For example, with the override on, "OOPS_CRASH" passes and any other type
            // returns here.
            if (dpaStatusManager.OverrideDpaOptOut &&
                !whitelistedEvents.Contains(analyticsEvent.EventDetails.EventType))
            {
                return;
            }

            if (dpaEventSender.ActiveRequestCount < MAX_ACTIVE_REQUESTS)
            {
                this.subject.OnNext(analyticsEvent);
                // Logging happens only after the event has been queued, so a dropped event is
                // never logged.
                LogEvent(analyticsEvent);
            }
        }

        /// <summary>
        /// Completes the buffer, which hands its last batch to the sender, and finishes when the
        /// pipeline has terminated.
        /// </summary>
        public Task FlushAsync()
        {
            this.subject.OnCompleted();
            return this.taskCompletionSource.Task;
        }

        private void LogEvent(AnalyticsEvent analyticsEvent)
        {
            try
            {
                // Builds and serializes the attributes only when trace logging is on.
                if (!logger.IsTraceEnabled)
                {
                    return;
                }

                // Any failure while building or logging the attributes is swallowed by the catch,
                // so Notify is unaffected.
                var analyticsDuplicateEvent = dpaEventSender.GetAttributes(analyticsEvent);
                var logMessage = Newtonsoft.Json.JsonConvert.SerializeObject(analyticsDuplicateEvent);

                logger.Log(LogLevel.Trace, logMessage);
            }
            catch
            {
                // do nothing
            }
        }
    }
}
