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
                // application: one thrown inside WPF is ignored, any other goes to the IDE's
                // exception handling, which reports it and handles all but fatal ones.
                wpfApplication.DispatcherUnhandledException += (s, e) =>
                                                               {
                                                                   e.Handled = e.Exception.Source is "PresentationFramework" or "PresentationCore" or "WindowsBase"
                                                                               || Zenranix.Modeler.ExceptionHandling.ExceptionHandler.HandleUnhandledException(e.Exception);
                                                               };
            }
        }
    }
}
