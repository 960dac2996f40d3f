/*
 * Runs a project check on its own below-normal-priority thread and returns the outcome as a task.
 * Start aborts and joins any check thread that is running, then starts a new one that writes into
 * a TaskCompletionSource. The cancellation token is registered to abort that thread. An abort ends
 * the task as canceled, and any other exception faults it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	class BackgroundCheckRunner : IBackgroundCheckRunner
	{
		private readonly IProjectChecker projectChecker;
		/// <summary>
		/// The thread running the current check, or null when none is running; the lock-free null
		/// test is repeated inside the lock.
		/// </summary>
		private Thread checkThread;
		private readonly object checkThreadLock = new object();

		public BackgroundCheckRunner(IProjectChecker projectChecker)
		{
			this.projectChecker = projectChecker;
			checkThread = null;
		}

		public async Task<IProblems> Start(IProject project, CancellationToken cancellationToken)
		{
			var result = new TaskCompletionSource<IProblems>();

			StopChecking();
			StartChecking(project, result);

			using (cancellationToken.Register(StopChecking))
			{
				return await result.Task;
			}
		}

		private void StartChecking(IProject project, TaskCompletionSource<IProblems> result)
		{
			if (checkThread == null)
			{
				lock (checkThreadLock)
				{
					if (checkThread == null)
					{
						var thread = new Thread(() =>
						{
							try
							{
								result.SetResult(Check(project));
							}
							catch (ThreadAbortException)
							{
								result.TrySetCanceled();
							}
							catch (Exception ex)
							{
								result.SetException(ex);
							}
						}) { Name = "CheckThread", Priority = ThreadPriority.BelowNormal };
						thread.Start();
						checkThread = thread;
					}
				}
			}
		}

		private void StopChecking()
		{
			if (checkThread != null)
			{
				lock (checkThreadLock)
				{
					if (checkThread != null)
					{
						checkThread.Abort();
						checkThread.Join();
						checkThread = null;
					}
				}
			}
		}

		private IProblems Check(IProject project)
		{
			IProblems problems = null;
			var fails = 0;
			while (problems == null)
			{
				try
				{
					problems = projectChecker.Check(project);
				}
				catch
				{
					// Allows three attempts. The first two failures raise fails from 0 to 1 and
					// from 1 to 2, each followed by a 200 ms pause; the third failure sees 2 and
					// rethrows, which faults the task.
					if (fails++ == 2) throw;
					Thread.Sleep(200);
				}
			}
			return problems;
		}
	}
}
