/*
 * Sends keep-alive requests for a token every 30 seconds on a background task until the caller
 * invokes the action that Start returned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Collaboration
{
    [Service]
    public class KeepAliveNotifier : IKeepAliveNotifier
    {
        private const int KEEP_ALIVE_INTERVAL = 30;

        private readonly IRepositoryServiceConnector repositoryServiceConnector;

        public KeepAliveNotifier(IRepositoryServiceConnector repositoryServiceConnector)
        {
            this.repositoryServiceConnector = repositoryServiceConnector;
        }

        public Action Start(string keepAliveToken)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // Passing the token means the task is not started at all if it was cancelled before
            // scheduling.
            Task.Factory.StartNew(()=> RequestThread(cancellationTokenSource.Token, keepAliveToken), 
                                  cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);

            // The returned delegate is the source's Cancel method, so calling it stops the loop.
            return cancellationTokenSource.Cancel;
        }

        private async Task RequestThread(CancellationToken cancellationToken, string keepAliveToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Cancelling during the wait makes Task.Delay throw, which ends the loop without
                // sending another request.
                await Task.Delay(TimeSpan.FromSeconds(KEEP_ALIVE_INTERVAL), cancellationToken);
                // Covers a cancellation that arrives just as the delay completes.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // The outcome of the request is ignored; a failed keep-alive does not stop the
                // loop.
                repositoryServiceConnector.TrySendKeepAliveRequest(keepAliveToken);
            }
        }
    }
}
