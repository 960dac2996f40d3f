using System.Windows;
using System.Windows.Threading;

namespace Zenranix.Modeler.Core.View.Windows.ExceptionHandling
{
    /// <summary>
    /// Ignores exceptions that happened inside WPF framework. E.g. exception are thrown when another UI thread holds an exclusive lock.
    /// These exceptions can be safely ignored. WPF recovers an UI element after it.
    /// </summary>
    public class PlatformExceptionHandler : Eto.WidgetHandler<Zenranix.Modeler.ExceptionHandling.PlatformExceptionHandler>,
        Zenranix.Modeler.ExceptionHandling.PlatformExceptionHandler.IHandler
    {
        /// <summary>
        /// Only applies when Eto runs on the WPF backend; on any other backend no handler is
        /// attached.
        /// </summary>
        public void Init()
        {
            if (Eto.Forms.Application.Instance.ControlObject is Application wpfApplication)
            {
                // Marking the exception handled keeps the dispatcher running instead of ending the
                // application; every unhandled UI-thread exception is swallowed, not only
                // WPF-internal ones.
                wpfApplication.DispatcherUnhandledException += (s, e) =>
                                                               {
                                                                   // Ignore exception.
                                                                   e.Handled = true;
                                                               };
            }
        }
    }
}
