/*
 * Per-run context handed to an activity. It carries the cancellation token and the manual or
 * automatic flag. It collects the outcome the activity records: payload, failure and suggested
 * scheduling strategy. It forwards events and post-handling requests to the job context. The
 * container reads the outcome after the activity's task ends.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
    internal class JobExecutionContext : IJobExecutionContext
    {
        private readonly IJobContext context;

        public JobExecutionContext(CancellationToken cancellationToken, IJobContext context, bool isManualJob, IJobManager jobManager)
        {
            this.context = context;
            CancellationToken = cancellationToken;
            // Always the negation of IsManualJob.
            IsAutomaticJob = !isManualJob;
            IsManualJob = isManualJob;
            JobManager = jobManager;
            SchedulingStrategy = null;
        }

        public CancellationToken CancellationToken { get; }

        public bool IsAutomaticJob { get; }

        public bool IsManualJob { get; }

        public object? Payload { get; private set; }

        public bool Failed { get; private set; }

        public string? Message { get; private set; }

        public Exception? Exception { get; private set; }

        public ISchedulingStrategy? SchedulingStrategy { get; private set; }

        public IJobManager JobManager { get; }

        public void SetPayload(object payload)
        {
            Payload = payload;
        }

        public void SetFailure(string message, Exception? exception = null)
        {
            // Failed is never reset, so once it is set the run is reported as failed even if a
            // payload was also set.
            Failed = true;
            Message = message;
            Exception = exception;
        }

        public void SuggestStrategy(ISchedulingStrategy strategy)
        {
            // Later suggestions overwrite earlier ones; null means no suggestion was made.
            SchedulingStrategy = strategy;
        }

        public void Emit(BackgroundEvent @event)
        {
            context.Emit(@event);
        }

        public void RequestPostHandling()
        {
            context.RequestPostHandling();
        }
    }
}
