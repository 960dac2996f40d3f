using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.ViewModels
{
    /// <summary>
    /// This interface is put in place because we introduced two implementations of Eto:GTK and WPF. Having this
    /// interface allow us to decouple Catel's Dispatcher usage specifically for the case in which an Invoke is required.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        void Invoke(Action action);

        /// <summary>
        /// Queues the action on the UI thread and returns without waiting.
        /// </summary>
        void AsyncInvoke(Action action);
    }
}
