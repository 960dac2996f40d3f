/*
 * On an unrecoverable error, shows one error dialog and then kills the process. Only the first
 * call from any thread does this.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.ErrorHandling
{
    [Service]
    internal class UnrecoverableErrorHandler : IUnrecoverableErrorHandler
    {
        private IDialogs dialogs;
        private IProcessKiller processKiller;
        private readonly ILogger logger;

        /// <summary>
        /// Changed only through Interlocked.Exchange, so exactly one caller sees the 0 to 1
        /// transition.
        /// </summary>
        private int userNotified = 0 /* 0: not notified, 1: notified */;

        public UnrecoverableErrorHandler(IDialogs dialogs, ILogManager logManager, IProcessKiller processKiller)
        {
            this.dialogs = dialogs;
            this.processKiller = processKiller;
            logger = logManager.GetCurrentClassLogger();
        }

        public void ShowErrorAndShutDown()
        {
            // This prevents the user getting flooded with multiple popups when there are multiple errors at once.
            if (Interlocked.Exchange(ref userNotified, 1) == 1)
            {
                // Later callers return at once, even while the first is still showing the dialog.
                return;
            }

            try
            {
                dialogs.Error(Localizations.I18n("An unrecoverable error has occurred so Studio Pro will shut down."));
            }
            catch (Exception e)
            {
                // A failing dialog is only logged, so the process is still killed below.
                LoggerUtil.DebugException(logger, "An error was encountered when attempting to shut down Studio Pro after an unrecoverable error has occurred.", e);
            }

            processKiller.KillStudioPro();
        }
    }
}
