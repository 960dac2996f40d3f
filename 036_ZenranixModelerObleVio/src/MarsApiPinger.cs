/*
 * Polls the remote service's health check in the background until it answers true, then reports
 * success to the assist service state and stops. StartPinging replaces any running loop with a new
 * one tied to a fresh cancellation token source, and StopPinging and Dispose cancel it. The task
 * and token source fields are the state these calls share.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.ObleVio
{
    public class MarsApiPinger : IMarsApiPinger, IDisposable
    {
        /// <summary>
        /// Holds the current polling loop so a restart can wait for it to end before starting
        /// another. It is null until the first start.
        /// </summary>
        private Task runningPinger;
        private CancellationTokenSource cancellationTokenSource;

        private readonly IMarsServiceProxy marsServiceProxy;
        private readonly IAssistServiceState assistServiceState;

        public MarsApiPinger(IMarsServiceProxy marsServiceProxy, IAssistServiceState assistServiceState)
        {
            this.marsServiceProxy = marsServiceProxy;
            this.assistServiceState = assistServiceState;
        }

        public async Task StartPinging()
        {
            // Ends the previous loop first, so a restart does not leave the earlier loop running
            // alongside the new one.
            await CancelRunningPinger();

            cancellationTokenSource = new CancellationTokenSource();
            runningPinger = PingMarsApi(cancellationTokenSource.Token);
            assistServiceState.PingingStarted();
        }

        private async Task CancelRunningPinger()
        {
            // Any exception from cancelling, disposing or awaiting the old loop is swallowed, so a
            // restart or stop does not fail because of it.
            try
            {
                cancellationTokenSource?.Cancel();

                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;

                if (runningPinger != null)
                    await runningPinger;
            }
            catch (Exception)
            {
            }
        }

        public void StopPinging()
        {
            // Does not wait for the loop to end, so the caller returns at once.
            CancelRunningPinger().FireAndForget();
        }

        private async Task PingMarsApi(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    try
                    {
                        // A false result and a thrown error both fall through to the delay and
                        // another attempt. Only true ends the loop.
                        if (await marsServiceProxy.HealthCheck(cancellationToken))
                        {
                            assistServiceState.PingSucceeded();
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Waits 5000 ms between attempts and throws TaskCanceledException on
                    // cancellation, which the outer catch handles. For example, a cancel during
                    // HealthCheck is swallowed by the inner catch, then this Delay throws at once
                    // and the loop exits.
                    await Task.Delay(5000, cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    break;
                }
            }
        }

        public void Dispose()
        {
            cancellationTokenSource?.Cancel();
            cancellationTokenSource?.Dispose();
        }
    }
}
