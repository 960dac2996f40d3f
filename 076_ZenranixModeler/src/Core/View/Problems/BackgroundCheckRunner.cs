/*
 * Runs project consistency checks away from the UI thread and retries failed attempts. Start
 * queues Check on the shared BackgroundCheckScheduler and unwraps the resulting task, so the
 * caller receives the problems directly. Stop cancels that scheduler's worker and then tells the
 * checker that the project was closed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Core.View.Problems
{
    [Service]
    internal class BackgroundCheckRunner : IBackgroundCheckRunner
    {
        private readonly IProjectChecker projectChecker;

        public BackgroundCheckRunner(IProjectChecker projectChecker)
        {
            this.projectChecker = projectChecker;
        }

        /// <summary>
        /// StartNew with an async lambda produces a task of a task, and Unwrap turns it into one
        /// task that completes with the check's result. HideScheduler makes code inside Check see
        /// the default scheduler as current, so any tasks it creates are not queued onto the single
        /// check thread.
        /// </summary>
        public Task<IProblems> Start(IProject project, CancellationToken cancellationToken)
        {
            return Task.Factory
                       .StartNew(() => Check(project, cancellationToken),
                           cancellationToken,
                           TaskCreationOptions.HideScheduler | TaskCreationOptions.LongRunning,
                           BackgroundCheckScheduler.Instance)
                       .Unwrap();
        }

        public void Stop()
        {
            BackgroundCheckScheduler.Instance.Cancel();
            projectChecker.OnProjectClosed();
        }

        /// <summary>
        /// The loop ends when the checker returns a non-null result. A failure that is not a
        /// cancellation is retried after 200 ms.
        /// </summary>
        private async Task<IProblems> Check(IProject project, CancellationToken cancellationToken)
        {
            IProblems result = null;
            var tries = 0;
            while (result == null)
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    result = projectChecker.Check(project, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch when (tries++ != 2)
                {
                    // If the check fails the first times (most like due to
                    // external parties changing the underlying project), don't
                    // fail direct, but wait a moment and try again

                    await Task.Delay(200, cancellationToken);
                }
            }

            return result;
        }
    }
}
