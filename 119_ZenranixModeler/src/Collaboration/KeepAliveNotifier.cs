/*
 * Runs a background loop that waits 30 seconds and then asks the collaboration repository service
 * to send a keep-alive for one token, repeating until cancelled. The first request goes out only
 * after the first wait. The caller stops the loop by invoking the delegate that Start returns.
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
        private readonly ICollaborationRepositoryService collaborationRepositoryService;

        public KeepAliveNotifier(ICollaborationRepositoryService collaborationRepositoryService)
        {
            this.collaborationRepositoryService = collaborationRepositoryService;
        }

        public Action Start(string keepAliveToken)
        {
            var cts = new CancellationTokenSource();
            Task.Factory.StartNew(() => RequestThread(cts.Token, keepAliveToken), cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            // Returning cts.Cancel gives the caller the only handle on the loop, and cancelling
            // also wakes the pending delay early.
            return cts.Cancel;
        }

        private async Task RequestThread(CancellationToken cancellationToken, string keepAliveToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                await Task.Delay(TimeSpan.FromSeconds(KEEP_ALIVE_INTERVAL), cancellationToken);

                // Catches a cancellation that arrives just as the delay completes, so no request
                // is sent after it.
                if (cancellationToken.IsCancellationRequested)
                    break;

                collaborationRepositoryService.TrySendKeepAliveRequest(keepAliveToken);
            }
        }
    }
}
