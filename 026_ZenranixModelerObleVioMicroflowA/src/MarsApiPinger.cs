/*
 * Polls the service health check in the background until it reports healthy, then reports success
 * to the shared assist state. StartPinging first cancels and awaits any running loop, then starts
 * a new one with a fresh cancellation source and signals that pinging started. The loop waits five
 * seconds after each false or failed check. It exits on success, on cancellation, or when the
 * delay is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class MarsApiPinger : IMarsApiPinger, IDisposable
    {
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
            // Awaiting the old loop before replacing the token source keeps two loops from running
            // at once.
            await CancelRunningPinger();
            cancellationTokenSource = new CancellationTokenSource();
            // Not awaited, so the loop keeps running after StartPinging returns.
            runningPinger = PingMarsApi(cancellationTokenSource.Token);
            assistServiceState.PingingStarted();
        }

        private async Task CancelRunningPinger()
        {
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
                //expected when cancelling, ignore exception
            }
        }

        public void StopPinging()
        {
            // Cancellation runs without being awaited, so the loop may still be finishing when
            // this returns.
            TaskUtil.FireAndForget(CancelRunningPinger());
        }

        private async Task PingMarsApi(CancellationToken cancellationToken)
        {
            while (true)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                try
                {
                    try
                    {
                        // A false result and an exception both fall through to the delay and then
                        // another attempt.
                        if (await marsServiceProxy.HealthCheck(cancellationToken))
                        {
                            assistServiceState.PingSucceeded();
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        //expected when not available, ignore exception
                    }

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
            // Unlike StopPinging, this only signals cancellation and does not wait for the loop to
            // end.
            cancellationTokenSource?.Cancel();
            cancellationTokenSource?.Dispose();
        }
    }
}
