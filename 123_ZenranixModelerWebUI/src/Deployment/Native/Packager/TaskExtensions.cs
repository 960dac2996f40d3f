/*
 * Awaits a task under a time limit. If the delay wins, it throws TimeoutException and leaves the
 * task running. Otherwise it cancels the delay and rethrows any fault from the task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    public static class TaskExtensions
    {
        public static async Task TimeoutAfter(this Task task, TimeSpan timeout)
        {
            using (var timeoutCancellationTokenSource = new CancellationTokenSource())
            {
                if (await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token)) != task)
                    throw new TimeoutException();
                timeoutCancellationTokenSource.Cancel();
                await task; 
            }
        }
    }
}
