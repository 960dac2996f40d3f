/*
 * Routes every unhandled exception through a fixed pipeline: storm check, logging, fatal-exception
 * shutdown, custom handlers, analytics, then an optional dialog. Init fills the static service
 * fields and sets servicesInitialized; before that, custom handlers and analytics are skipped and
 * dialogs fall back to EarlyUnhandledExceptionDialog. exceptionDialogCount is shared by
 * HandleUnhandledException and ShowExceptionDialog to detect a loop of exceptions raised while
 * dialogs are open. Quit flushes analytics for up to 30 seconds and then kills the current
 * process, so every path that calls it ends the application.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// Logging calls below are wrapped in try/catch because the logger may throw if logging has
        /// not been set up yet.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The four service fields stay null until Init runs; every use is gated by
        /// servicesInitialized or a catch.
        /// </summary>
        private static IEnumerable<ICustomExceptionHandler> customExceptionHandlers;
        private static IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender;
        private static IAnalyticsEventManager analyticsEventManager;
        private static IUnhandledExceptionDisplayer unhandledExceptionDisplayer;
        /// <summary>
        /// Set only by Init and never cleared; it decides between the full pipeline and the early,
        /// degraded path.
        /// </summary>
        private static bool servicesInitialized;
        /// <summary>
        /// Number of exception dialogs currently open, changed only inside the UI-thread callback
        /// in ShowExceptionDialog.
        /// </summary>
        private static int exceptionDialogCount;
        private const int MAX_NUMBER_OF_EXCEPTIONS = 4;

        public static void Init(IEnumerable<ICustomExceptionHandler> _customExceptionHandlers, IOopsCrashAnalyticsEventSender _oopsCrashAnalyticsEventSender, IAnalyticsEventManager _analyticsEventManager, IUnhandledExceptionDisplayer _unhandledExceptionDisplayer)
        {
            customExceptionHandlers = _customExceptionHandlers;
            oopsCrashAnalyticsEventSender = _oopsCrashAnalyticsEventSender;
            analyticsEventManager = _analyticsEventManager;
            unhandledExceptionDisplayer = _unhandledExceptionDisplayer;
            servicesInitialized = true;
        }

        /// <summary>
        /// showExceptionDialog only suppresses the dialog; logging, fatal handling, custom handlers
        /// and analytics still run.
        /// </summary>
        public static void HandleUnhandledException(Exception exception, bool showExceptionDialog = true)
        {
            // For example, with four dialogs already open, or four exceptions pending in the
            // displayer, the fifth exception quits at once. If the displayer is still null, the
            // lifted comparison with null is false, so only the dialog count applies.
            if (exceptionDialogCount >= MAX_NUMBER_OF_EXCEPTIONS || unhandledExceptionDisplayer?.PendingExceptionCount >= MAX_NUMBER_OF_EXCEPTIONS)
            {
                // Multiple exceptions are caught and something is seriously wrong: possible loop in code.
                try
                {
                    logger.ErrorException("Too many concurrent exceptions. This may be caused by an unrecoverable exception in the UI.", exception);
                }
                catch
                {
                    // Ignore exceptions when logger is not yet initialized...
                }
                Quit();
                return;
            }

            // Logging happens before the fatal check so that stack-overflow and out-of-memory
            // exceptions are recorded before the process is killed.
            LogException(exception);

            // Handle: unrecoverable exceptions
            // - StackOverflowException
            // - OutOfMemoryException
            if (HandleFatalException<StackOverflowException>(exception) ||
                HandleFatalException<OutOfMemoryException>(exception))
            {
                Quit();
                return;
            }

            // A handler that returns true fully consumes the exception: no analytics event and no
            // dialog.
            if (HandleExceptionWithCustomHandler(exception))
            {
                return;
            }

            // The event is sent whether or not a dialog follows; the flag is recorded in the
            // event.
            SendAnalyticsEvent(exception, showExceptionDialog);

            if (showExceptionDialog)
            {
                ShowExceptionDialog(exception);
            }
        }

        private static void Quit()
        {
            try
            {
                try
                {
                    // Before Init the manager is null; the resulting exception is swallowed here
                    // so that the process is still killed.
                    FlushAnalyticsEvents();
                }
                catch { /* Ignore all errors */ }

                var process = Process.GetCurrentProcess();
                process.Kill();
            }
            catch
            {
                // Totally unexpected error...
            }
        }

        private static void FlushAnalyticsEvents()
        {
            // Wait returns false after 30 seconds without completing; the result is ignored, so
            // shutdown never blocks longer than that.
            analyticsEventManager.FlushEventsAsync().Wait(TimeSpan.FromSeconds(30));
        }

        private static bool HandleExceptionWithCustomHandler(Exception exception)
        {
            if (!servicesInitialized) { return false; }
            // Handlers are tried in enumeration order and the first one returning true wins. A
            // handler that throws is logged and skipped, and the next one is tried.
            foreach (var customExceptionHandler in customExceptionHandlers)
            {
                try
                {
                    if (customExceptionHandler.HandleException(exception))
                    {
                        return true;
                    }
                }
                catch (Exception customHandlerException)
                {
                    try
                    {
                        logger.ErrorException("An exception occurred in a custom exception handler.", customHandlerException);
                    }
                    catch
                    {
                        // Ignore exceptions when logger is not yet initialized...
                    }
                }
            }
            return false;
        }

        private static void LogException(Exception exception)
        {
            try
            {
                logger.ErrorException("An unhandled exception occurred.", exception);
                if (exception is ReflectionTypeLoadException typeLoadException)
                {
                    // Loader exceptions are deduplicated by message so repeated identical failures
                    // produce one log entry each.
                    foreach (var innerException in typeLoadException.LoaderExceptions.Distinct(new ExceptionMessageComparer()))
                    {
                        logger.ErrorException("An unhandled reflection type load exception occurred.", innerException);
                    }
                }
            }
            catch
            {
                // Ignore exceptions when logger is not yet initialized...
            }
        }

        private static void SendAnalyticsEvent(Exception exception, bool showExceptionDialog)
        {
            try
            {
                if (!servicesInitialized) { return; }
                oopsCrashAnalyticsEventSender.Send(exception, showExceptionDialog);
            }
            catch
            {
                // Ignore exceptions when analytics manager is not yet initialized
            }
        }

        private static void ShowExceptionDialog(Exception exception)
        {
            // Invoke marshals to the UI thread. The count rises before the dialog and falls in
            // finally once the awaited dialog completes or fails, so it reflects dialogs still
            // open.
            Application.Instance.Invoke(async () =>
            {
                exceptionDialogCount++;
                try
                {
                    if (servicesInitialized)
                    {
                        await unhandledExceptionDisplayer.ShowExceptionAsync(exception);
                    }
                    else
                    {
                        // Before Init there is no displayer, so a modal fallback dialog is used
                        // instead.
                        new EarlyUnhandledExceptionDialog(exception).ShowModal();
                    }
                }
                catch
                {
                    // Ignore exceptions while displaying exception dialog...
                }
                finally
                {
                    exceptionDialogCount--;
                }
            });
        }

        /// <summary>
        /// Searches the inner-exception chain. The dialog shows the matching inner exception rather
        /// than its wrapper, and true tells the caller to quit.
        /// </summary>
        private static bool HandleFatalException<T>(Exception ex) where T : Exception
        {
            var innerException = GetInnerExceptionOfType<T>(ex);
            if (innerException == null) { return false; }
            ShowExceptionDialog(innerException);
            return true;
        }

        /// <summary>
        /// Returns ex itself if it already matches, otherwise the first matching InnerException, or
        /// null if none does. For example, an exception wrapping an OutOfMemoryException yields
        /// that inner OutOfMemoryException.
        /// </summary>
        private static T GetInnerExceptionOfType<T>(Exception ex) where T : Exception
        {
            Exception current = ex;
            while (current != null && !(current is T))
            {
                current = current.InnerException;
            }
            return current as T;
        }

        /// <summary>
        /// Treats exceptions as equal when their messages match. A null argument is never equal to
        /// anything, not even another null. The hash is taken from Message to stay consistent with
        /// Equals.
        /// </summary>
        private class ExceptionMessageComparer : IEqualityComparer<Exception>
        {
            public bool Equals(Exception x, Exception y)
            {
                if (x == null || y == null) { return false; }
                if (ReferenceEquals(x, y)) { return true; }
                return x.Message == y.Message;
            }

            public int GetHashCode(Exception obj)
            {
                return obj.Message.GetHashCode();
            }
        }
    }
}
