using System;
using System.Threading;
using System.Threading.Tasks;
using Eto.Forms;

namespace Zenranix.Modeler.Controls
{
    /// <summary>
    /// Runs work on the GUI thread of the Eto application.
    /// </summary>
    public static class GuiThreadUtils
    {
        /// <summary>
        /// Waits the given number of milliseconds, then runs the action on the GUI thread. When the token is
        /// cancelled before the action runs, the action is skipped.
        /// </summary>
        public static async Task ExecuteWithDelay(int delayMilliseconds, Action action, CancellationToken cancellationToken = default)
        {
            try
            {
                await Task.Delay(delayMilliseconds, cancellationToken);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            Application.Instance.Invoke(() =>
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    action();
                }
            });
        }
    }
}
