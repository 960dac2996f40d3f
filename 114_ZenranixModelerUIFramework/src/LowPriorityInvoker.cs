using System;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Runs work later on the UI thread, after what the UI is busy with now (queued behind the
    /// pending events), instead of inline. Without a UI application the work runs at once.
    /// </summary>
    internal class LowPriorityInvoker
    {
        public void ExecuteAsync(Action action)
        {
            var application = Application.Instance;
            if (application == null)
            {
                action();
                return;
            }

            application.AsyncInvoke(action);
        }
    }
}
