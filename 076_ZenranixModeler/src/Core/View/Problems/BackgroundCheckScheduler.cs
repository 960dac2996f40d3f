/*
 * Schedules tasks onto one dedicated background thread of below-normal priority and runs them one
 * at a time. QueueTask creates the thread, a fresh blocking collection and a cancellation source
 * together, the first time it is called after construction or after Cancel. The thread consumes
 * the collection until the token is cancelled or the collection is disposed. Cancel tears all
 * three down, so the next queued task starts a new thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Core.View.Problems
{
    internal class BackgroundCheckScheduler : TaskScheduler
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only one.
        /// </summary>
        public static BackgroundCheckScheduler Instance { get; } = new BackgroundCheckScheduler();

        private readonly object checkThreadLock = new object();
        private BackgroundCheckScheduler(){}
        private CancellationTokenSource tasksCancellationTokenSource;
        private Thread checkThread;
        /// <summary>
        /// The initializer's collection is replaced when the first thread is created.
        /// </summary>
        private BlockingCollection<Task> tasks = new BlockingCollection<Task>();

        public override int MaximumConcurrencyLevel => 1;

        protected override void QueueTask(Task task)
        {
            // The outer null test skips the lock in the common case. The inner test stops two
            // concurrent callers from both creating a thread. The new collection is assigned
            // before the thread starts, so the thread consumes that collection.
            if (checkThread == null)
            {
                lock(checkThreadLock)
                {
                    if (checkThread == null)
                    {
                        tasks = new BlockingCollection<Task>();
                        tasksCancellationTokenSource = new CancellationTokenSource();
                        var token = tasksCancellationTokenSource.Token;
                        checkThread = new Thread(() => DequeueAndExecuteTasks(token))
                        {
                            Name = "CheckThread",
                            Priority = ThreadPriority.BelowNormal,
                            IsBackground = true
                        };
                        checkThread.Start();
                    }
                }
            }

            tasks.Add(task);
        }

        private void DequeueAndExecuteTasks(CancellationToken token)
        {
            try
            {
                // This blocks until a task arrives, and cancelling the token ends the loop by
                // throwing OperationCanceledException.
                foreach (var t in tasks.GetConsumingEnumerable(token))
                    TryExecuteTask(t);
            }
            catch (OperationCanceledException)
            {
                // Ignore a graceful cancellation of the tasks, as this can happen on project close.
            }
            catch (ObjectDisposedException)
            {
                // Ignore when the BlockingCollection is disposed while it is being consumed.
            }
        }

        /// <summary>
        /// Returning false means a task is never run inline on a waiting thread. Every task
        /// therefore runs on the check thread.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return tasks;
        }

        /// <summary>
        /// Cancelling the token lets the consumer loop exit. Nulling checkThread makes the next
        /// QueueTask build a new thread and collection.
        /// </summary>
        public void Cancel()
        {
            if (tasksCancellationTokenSource != null)
            {
                tasksCancellationTokenSource.Cancel();
                tasksCancellationTokenSource.Dispose();
                tasksCancellationTokenSource = null;
            }

            if (tasks != null)
            {
                tasks.Dispose();
                tasks = null;
            }

            checkThread = null;
        }
    }
}
