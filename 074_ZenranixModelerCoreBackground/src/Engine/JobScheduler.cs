/*
 * Runs background jobs through two event loops on thread-pool tasks. Callers, a one-second timer
 * and jobs themselves (through IJobContext) push events into the inner queue with Handle. The
 * inner loop drains that queue, passes every non-infrastructure event to the job pool, and records
 * which state changed. Notifications for the outer handler go into a second queue, and the inner
 * loop wakes the outer loop after each pass, so outside delivery trails inner processing. Each
 * CronEvent turns the accumulated change flags into at most one InternalsStateChangedEvent and one
 * HistoryStateChangedEvent, and cancelling the shared token stops both loops.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;
using Timer = System.Timers.Timer;

namespace Zenranix.Modeler.Core.Background.Engine
{
    class JobScheduler : IJobScheduler, IJobContext
    {
        readonly IGuiThreadExecutor executor;
        readonly IOuterEventHandler outerEventHandler;
        readonly IJobPool pool;
        readonly ILogger logger;
        /// <summary>
        /// Events waiting for the inner loop; any thread may write them, and only InnerLoop drains
        /// them.
        /// </summary>
        readonly ConcurrentQueue<BackgroundEvent> innerQueue = new();
        /// <summary>
        /// Notifications for the outer handler, filled by SendOutside and drained only by
        /// OuterLoop, which runs only after the inner loop signals it.
        /// </summary>
        readonly ConcurrentQueue<BackgroundEvent> outerQueue = new();
        readonly Timer timer;

        /// <summary>
        /// Auto-reset wake-up signals: several Set calls before one wait collapse into a single
        /// wake, so each loop drains its whole queue on every wake.
        /// </summary>
        internal readonly AutoResetEvent innerEventAvailable = new(false);
        internal readonly AutoResetEvent outerEventAvailable = new(false);
        readonly CancellationTokenSource cancellation = new();

        public JobScheduler
        (
            IEnumerable<IActivity> activities,
            IJobPoolFactory poolFactory,
            IGuiThreadExecutor executor,
            IOuterEventHandler outerEventHandler,
            ILogManager logManager,
            IJobManager jobManager
        )
        {
            this.executor = executor;
            this.outerEventHandler = outerEventHandler;
            logger = logManager.GetCurrentClassLogger();
            // The pool receives this scheduler as its IJobContext, so jobs report back through
            // Emit and RequestPostHandling.
            pool = poolFactory.Create(activities, this, jobManager);

            // Ticks every 1000 ms on a timer thread, and each tick enqueues a CronEvent, so
            // batched change notifications go out about once a second unless a job requests post
            // handling sooner.
            timer = new Timer(1000);
            timer.Elapsed += OnTimer;
            timer.AutoReset = true;

            StartLoop("Inner", InnerLoop);
            StartLoop("Outer", OuterLoop);

            timer.Enabled = true;
        }

        /// <summary>
        /// Cancelling the token signals the wait handle that both loops wait on, so each loop exits
        /// at its next wait; stopping the timer ends the CronEvent ticks.
        /// </summary>
        ~JobScheduler()
        {
            cancellation.Cancel();
            timer.Stop();
        }

        public IEnumerable<IJob> ActiveJobs => pool.ActiveJobs;
        public IEnumerable<IJob> HistoryJobs => pool.HistoryJobs;

        void OnTimer(object sender, ElapsedEventArgs e)
        {
            Handle(new CronEvent());
        }

        protected virtual void OnAfterInnerProcessingComplete()
        {
            // Used for unit test purpose
        }

        protected virtual void OnAfterOuterProcessingComplete()
        {
            // Used for unit test purpose
        }

        /// <summary>
        /// Emits only when the flag is set, and clears the flag first so the same batch of changes
        /// is reported once. Example: flag true, so it is cleared and one event is queued; an
        /// immediate second call does nothing. The ref parameter is what resets the caller's local.
        /// </summary>
        void TryEmitChangeEvent<TEvent>(ref bool marker, TEvent @event) where TEvent : BackgroundEvent
        {
            if (!marker)
            {
                return;
            }

            marker = false;
            SendOutside(@event);
        }

        void StartLoop(string name, Action loop)
        {
            // The continuation fires only if the loop throws. It logs the exception, then rethrows
            // it wrapped on the GUI thread through the executor. A loop that ends by cancellation
            // does not fault and is not reported.
            Task.Run(loop, cancellation.Token).ContinueWith(task =>
            {
                logger.Error($"{name} event loop critical error encountered: {task.Exception}");
                executor.Execute(() =>
                {
                    throw new InvalidOperationException("Background job scheduler stopped working properly. Please restart Studio Pro. Please find the error details in a log file", task.Exception);
                });
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        void InnerLoop()
        {
            // These flags survive across wakes until a CronEvent flushes them.
            var internalsChanged = false;
            var historyChanged = false;
            while (true)
            {
                // WaitAny returns 0 for the event signal and 1 for cancellation. If both are set,
                // the lower index wins, so a pending wake is processed before the loop sees
                // cancellation on its next wait.
                var notHaveCancellationSignal = WaitHandle.WaitAny([innerEventAvailable, cancellation.Token.WaitHandle]) == 0;
                if (!notHaveCancellationSignal)
                {
                    break;
                }

                // Keeps dequeuing until the queue is empty, including events added while draining.
                while (innerQueue.TryDequeue(out var evt))
                {
                    // Flag internal state change
                    if (evt is JobScheduledEvent or JobStartedEvent or JobFinishedEvent or InternalsStateChangedEvent)
                    {
                        // Scheduling, starting, finishing and explicit internals changes all mark
                        // the active-job view dirty, and the notification waits for the next
                        // CronEvent. Example: three JobStartedEvents within one tick yield a
                        // single InternalsStateChangedEvent.
                        internalsChanged = true;
                    }
                    else if (evt is HistoryStateChangedEvent)
                    {
                        historyChanged = true;
                    }
                    else if (evt is CronEvent) // Post processing trigger check flag to fire change event
                    {
                        // Some event handlers might have changed internal state, but also background service executed successfully (e.g. shutdown project after changes)
                        // We want to have internal state updated as much as actually idle time is reached
                        TryEmitChangeEvent(ref internalsChanged, InternalsStateChangedEvent.Instance);
                        // Flushed in this order, so when both flags are set the internals
                        // notification reaches the outer queue first.
                        TryEmitChangeEvent(ref historyChanged, HistoryStateChangedEvent.Instance);
                    }

                    // Do not process infrastructure events as it's important to keep pool livecycle intact
                    if (evt is not IInfrastructureEvent)
                    {
                        // Everything else reaches the pool, CronEvent included. An exception
                        // thrown here is not caught, so it ends the inner loop and triggers the
                        // fault continuation from StartLoop.
                        pool.Handle(evt);
                    }
                }

                // This is the only place the outer loop is woken, so anything SendOutside queued,
                // including from OnProjectClosed, is delivered after the next inner pass.
                if (outerQueue.Any())
                {
                    outerEventAvailable.Set();
                }

                OnAfterInnerProcessingComplete();
            }
        }

        void OuterLoop()
        {
            while (true)
            {
                var notHaveCancellationSignal = WaitHandle.WaitAny([outerEventAvailable, cancellation.Token.WaitHandle]) == 0;
                if (!notHaveCancellationSignal)
                {
                    break;
                }

                while (outerQueue.TryDequeue(out var evt))
                {
                    // Each event gets its own try, so a throwing handler is logged and the loop
                    // moves on to the next event instead of faulting.
                    try
                    {
                        outerEventHandler.HandleEmittedEvent(evt);
                    }
                    catch (Exception ex)
                    {
                        logger.Error($"Outer event loop error encountered during processing {evt} : {ex}");
                    }
                }

                OnAfterOuterProcessingComplete();
            }
        }

        /// <summary>
        /// Enqueues before signalling. If the order were reversed, the loop could wake, find the
        /// queue empty and reset the signal, leaving the event stranded until the next Set.
        /// </summary>
        public void Handle(BackgroundEvent evt)
        {
            innerQueue.Enqueue(evt);
            innerEventAvailable.Set();
        }

        /// <summary>
        /// Only queues the event; it does not wake the outer loop, which InnerLoop does after its
        /// next pass.
        /// </summary>
        void SendOutside(BackgroundEvent @event)
        {
            outerQueue.Enqueue(@event);
        }

        #region CORE-32688: Avoid concurrent access on activities status check
        public void OnProjectOpened()
        {
            pool.OnProjectOpened();
        }

        public void OnProjectClosed()
        {
            pool.OnProjectClosed();
            // The two change notifications are queued directly rather than waiting for a
            // CronEvent, and go out once the inner loop next runs.
            SendOutside(InternalsStateChangedEvent.Instance);
            SendOutside(HistoryStateChangedEvent.Instance);
        }
        #endregion

        #region CORE-31803: Temporarily disable background activities
        public void SetActivityDisabled<TActivity>(bool disabled) where TActivity : IActivity
        {
            pool.SetActivityDisabled<TActivity>(disabled);
        }
        #endregion

        #region CORE-31820: It should be possible to cancel a running activity without scheduling again
        public bool TryFindRunningJob<TActivity>(out IJob job) where TActivity : IActivity
        {
            if (pool.TryFindRunningJob<TActivity>(out var runningJob))
            {
                job = runningJob;
                return true;
            }

            job = null;
            return false;
        }
        #endregion

        #region IJobContext
        void IJobContext.Emit(BackgroundEvent @event)
        {
            // Sends the event to both the pool and the outer handler. Because Handle wakes the
            // inner loop, that pass also wakes the outer loop for the SendOutside entry.
            Handle(@event);
            SendOutside(@event);
        }

        /// <summary>
        /// Emits the shared CronEvent, so pending change flags are flushed without waiting for the
        /// timer. The outer handler receives it as well, and JobManager has no case for it.
        /// </summary>
        void IJobContext.RequestPostHandling()
        {
            ((IJobContext)this).Emit(CronEvent.Instance);
        }
        #endregion
    }
}
