/*
 * Runs a job over queued inputs on one background worker and holds the results until TryGet takes
 * them. Add enqueues an input and starts a worker when none is running. The worker takes one input
 * per pass, sleeps interval milliseconds between passes, and stops itself after about 30 idle
 * seconds.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Threading
{
	public class JobQueue<TInput, TOutput> : IDisposable
	{
		private ConcurrentQueue<TInput> InputQueue { get; }
		private ConcurrentQueue<TOutput> OutputQueue { get; }

		private readonly Func<TInput, TOutput> job;
		private readonly int interval;
		private CancellationTokenSource cancellation;
		private Task jobTask;
		private readonly Stopwatch stopWatch = new Stopwatch();
		private TimeSpan timeout = TimeSpan.FromSeconds(30);
		public int InputCount => InputQueue.Count;
		public int OutputCount => OutputQueue.Count;

		public bool IsStopped { get; private set; }

		public JobQueue(Func<TInput, TOutput> job, int interval)
		{
			this.interval = interval;
			this.job = job;
			IsStopped = true;
			InputQueue = new ConcurrentQueue<TInput>();
			OutputQueue = new ConcurrentQueue<TOutput>();
			cancellation = new CancellationTokenSource();
		}

		public void Add(TInput input)
		{
			// Reset zeroes and stops the idle clock, so any Add postpones the worker's self-stop.
			stopWatch.Reset();
			InputQueue.Enqueue(input);
			// Only one worker runs at a time; a new one starts once the previous one has
			// stopped or its task has completed.
			if (jobTask == null || jobTask.IsCompleted || IsStopped)
			{
				Start();
			}
		}

		public bool TryGet(out TOutput output)
		{
			return OutputQueue.TryDequeue(out output);
		}

		private void Start()
		{
			IsStopped = false;
			var source = new CancellationTokenSource();
			cancellation = source;
			// Each run gets its own token source. The continuation disposes both that source and
			// the task once the run ends, even if job threw.
			jobTask = Task.Run(ExecuteJob).ContinueWith(t =>
			{
				t.Dispose();
				source.Dispose();
			});
		}

		private void Stop()
		{
			cancellation.Cancel();
			IsStopped = true;
		}

		private void ExecuteJob()
		{
			var token = cancellation.Token;
			while (!token.IsCancellationRequested)
			{
				if (InputQueue.TryDequeue(out var input))
				{
					OutputQueue.Enqueue(job(input));
				}

				if (InputQueue.IsEmpty)
				{
					// Calling Start on a running stopwatch does nothing, so idle time counts from
					// the first empty pass after the last Add.
					stopWatch.Start();
				}

				if (stopWatch.Elapsed.TotalSeconds > timeout.TotalSeconds)
				{
					Stop();
				}

				Thread.Sleep(interval);
			}
		}

		public void Dispose()
		{
			try
			{
				// The continuation may already have disposed the source after a run ended, which
				// is why ObjectDisposedException is caught.
				cancellation.Cancel();
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}

	public static class TaskUtil
	{
		public static async void FireAndForget(this Task task)
		{
			var logger = LogManager.GetCurrentClassLogger();
			
			try
			{
				// Awaiting rethrows the task's first inner exception, so the AggregateException
				// branch runs only when that exception is itself an AggregateException. Catching
				// everything keeps exceptions from escaping this async void method.
				await task.ConfigureAwait(false);
			}
			catch (AggregateException ex)
			{
				logger.ErrorException("Task failed during async execution", ex.Flatten());
			}
			catch (Exception ex)
			{
				logger.ErrorException("Task failed", ex);
			}
		}
	}
}
