using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Zenranix.Modeler.Internationalization.Generated;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    public interface IUnhandledExceptionDisplayer
    {
        /// <summary>
        /// Shows the exception in a dialog. May queue up if a dialog is already displayed,
        /// in which case the returned Task completes immediately.
        /// </summary>
        /// <returns>Task completed when the user has closed the dialog.</returns>
        Task ShowExceptionAsync(Exception exception);

        /// <summary>
        /// Exceptions queued behind the open dialog. A completed ShowExceptionAsync task does not
        /// mean the user saw that exception.
        /// </summary>
        int PendingExceptionCount { get; }
    }
}
