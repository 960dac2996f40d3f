/*
 * Runs one job on a long-running background task and turns its outcome into job context events.
 * Start queues Run with the container's cancellation token, emits a started event, and attaches a
 * continuation. That continuation reports a cancellation or a panic and then a finished event. Run
 * executes the job with a fresh execution context and emits a failed or succeeded event from what
 * the activity recorded there.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Utility.Logging;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
    internal class JobExecutionContainer : IJobExecutionContainer
    {
        /// <summary>
        /// One token source, shared by the queued task, the wait on the job and the execution
        /// context; Terminate cancels it.
        /// </summary>
        internal readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        private readonly IJobHandle job;
        private readonly IJobContext context;
        private readonly ILogger logger;
        internal Task? task;

        public JobExecutionContainer(IJobHandle job, IJobContext context, ILogManager logManager)
        {
            this.job = job;
            this.context = context;
            logger = logManager.GetCurrentClassLogger();
        }

        public Task? Task => task;

        public Task? Start(IJobManager jobManager, IActivityArguments? arguments, bool isManualJob)
        {
            // The stored task is the continuation, so waiting on Task or on Terminate's result
            // also waits for the outcome events.
            task = Task.Factory.StartNew(() =>
            {
                Run(jobManager, arguments, isManualJob);
            },
            cancellation.Token,
            TaskCreationOptions.LongRunning | TaskCreationOptions.HideScheduler,
            TaskScheduler.Default
            ).ContinueWith(container =>
            {
                if (container.IsFaulted)
                {
                    var exception = GetInnerException(container);

                    LoggerUtil.ErrorException(logger, $"An exception occurred when running the job {job.Id}", exception);

                    // The type match is exact and happens after unwrapping: only
                    // TaskCanceledException counts as cancellation, and other exceptions are
                    // reported as a panic.
                    if (exception?.GetType() == typeof(TaskCanceledException))
                    {
                        context.Emit(new JobCancelledEvent(job));
                    }
                    else
                    {
                        context.Emit(new JobPanickedEvent(job, exception));
                    }
                }
                else if (container.Status == TaskStatus.Canceled)
                {
                    // Reached when the token was cancelled before the work began or while Run was
                    // waiting on the job.
                    context.Emit(new JobCancelledEvent(job));
                }

                context.Emit(new JobFinishedEvent(job));
            });

            context.Emit(new JobStartedEvent(job));

            return task;
        }

        public Task? Terminate()
        {
            if (!cancellation.IsCancellationRequested)
            {
                cancellation.Cancel();
            }

            return task;
        }

        private static Exception? GetInnerException(Task container)
        {
            var exception = container.Exception?.InnerException;

            // AggregateException can appear inside the InnerException
            while (exception != null && exception.GetType() == typeof(AggregateException))
            {
                // Example: a job failing with TaskCanceledException gives a task exception that
                // wraps Run's flattened AggregateException, which in turn wraps the original; this
                // loop reaches the original.
                exception = exception.InnerException;
            }

            return exception;
        }

        private void Run(IJobManager jobManager, IActivityArguments? arguments, bool isManualJob)
        {
            try
            {
                LoggerUtil.Debug(logger, $"Job {job.Id} execution container started");

                var jobExecutionContext = new JobExecutionContext(cancellation.Token, context, isManualJob, jobManager);

                job.Execute(arguments!, jobExecutionContext).Wait(jobExecutionContext.CancellationToken);

                // Failure is whatever the activity recorded through SetFailure; otherwise success
                // is emitted with any payload the activity set.
                if (jobExecutionContext.Failed)
                {
                    context.Emit(new JobFailedEvent(job, jobExecutionContext.Message!, jobExecutionContext.Exception));
                }
                else
                {
                    context.Emit(new JobSucceededEvent(job, jobExecutionContext.Payload));
                }

                LoggerUtil.Debug(logger, $"Job {job.Id} execution container finished");
            }
            catch (AggregateException aggregateException)
            {
                // Flattened so that nested aggregates collapse to one level before the
                // continuation unwraps them.
                throw aggregateException.Flatten();
            }
            catch (Exception exception)
            {
                LoggerUtil.ErrorException(logger, $"Job {job.Id} execution container raised the following exception ", exception);

                throw;
            }
        }
    }
}
