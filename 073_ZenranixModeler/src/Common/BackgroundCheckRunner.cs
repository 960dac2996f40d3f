/*
 * Runs one project check at a time on its own below-normal-priority thread and exposes it as a
 * task. Start aborts and joins any running check thread before it starts a new one. The new thread
 * completes the task with the problems found, with cancellation when aborted, or with the
 * exception. Cancelling the caller's token aborts the thread through StopChecking.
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
        readonly IProjectChecker projectChecker;

        /// <summary>
        /// Guards checkThread; the unlocked null checks in StartChecking and StopChecking are
        /// repeated inside the lock.
        /// </summary>
        readonly object checkThreadLock = new object();

        /// <summary>
        /// The running check thread, or null; assigned after Start and cleared only after Abort and
        /// Join.
        /// </summary>
        Thread checkThread;

        public BackgroundCheckRunner(IProjectChecker projectChecker)
        {
            this.projectChecker = projectChecker;

            checkThread = null;
        }

        public async Task<IProblems> Start(IProject project, CancellationToken cancellationToken)
        {
            // Without this flag, continuations of the awaiting code could run inline on the check
            // thread inside SetResult.
            var checkCompletionSource = new TaskCompletionSource<IProblems>(TaskCreationOptions.RunContinuationsAsynchronously);

            // Stopping first clears checkThread; otherwise StartChecking's guard would return
            // without starting the new check.
            StopChecking();
            StartChecking(project, checkCompletionSource);

            // The registration is disposed once the task ends, so a later cancel cannot abort a
            // newer check.
            using (cancellationToken.Register(StopChecking))
                return await checkCompletionSource.Task;
        }

        void StartChecking(IProject project, TaskCompletionSource<IProblems> result)
        {
            if (checkThread != null)
                return;		// Already checking

            lock (checkThreadLock)
            {
                if (checkThread != null)
                    return;	// Already checking (double locking)

                // Start checking thread

                var thread = new Thread(() =>
                {
                    try
                    {
                        // SetResult throws if the task has already been completed; an abort can
                        // still arrive after it, so the cancel only tries.
                        result.SetResult(Check(project));
                    }
                    catch (ThreadAbortException)
                    {
                        result.TrySetCanceled();
                    }
                    catch (Exception e)
                    {
                        result.SetException(e);
                    }
                }) { Name = "CheckThread", Priority = ThreadPriority.BelowNormal };

                thread.Start();
                checkThread = thread;
            }
        }

        void StopChecking()
        {
            if (checkThread == null)
                return;

            lock (checkThreadLock)
            {
                if (checkThread == null)
                    return;

                checkThread.Abort();
                // Join waits for the thread's catch handler, so the old task is already finished
                // when checkThread is cleared.
                checkThread.Join();
                checkThread = null;
            }
        }

        /// <summary>
        /// Retries on exceptions: failures at retries 0 and 1 sleep 200 ms, and the third failure
        /// is rethrown, so there are at most three attempts.
        /// </summary>
        IProblems Check(IProject project)
        {
            IProblems problems = null;
            int retries = 0;
            while (problems == null)
            {
                try
                {
                    // CancellationToken.None: the check is stopped by aborting its thread, not
                    // through a token.
                    problems = projectChecker.Check(project, CancellationToken.None);
                }
                // Retry if an error occurs when the project is changing
                catch
                {
                    if (retries++ == 2)
                        throw;
                    Thread.Sleep(200);
                }
            }
            return problems;
        }
    }
}
