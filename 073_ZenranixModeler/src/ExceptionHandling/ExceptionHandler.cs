/*
 * Decides what happens to an exception that reached the top of the application. Init must run
 * first, because HandleUnhandledException dereferences the static dialog manager and market
 * restrictions it stores, and the analytics manager when feedback is enabled. A
 * StackOverflowException or OutOfMemoryException anywhere in the inner chain is shown at once and
 * returns false. A missing project file gets an explanatory message and returns true. Anything
 * else is logged, along with each distinct loader message, may send a crash analytics event, and
 * shows the exception dialog on the UI thread before returning true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ExceptionHandling
{
    public static class ExceptionHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private static IDialogManager dialogManager;
        private static IAnalyticsEventManager analyticsEventManager;
        private static IMarketRestrictions marketRestrictions;

        public static void Init(IDialogManager _dialogManager, IAnalyticsEventManager _analyticsEventManager, IMarketRestrictions _marketRestrictions)
        {
            dialogManager = _dialogManager;
            analyticsEventManager = _analyticsEventManager;
            marketRestrictions = _marketRestrictions;
        }

        #region Public methods

        public static bool HandleUnhandledException(Exception exception)
        {
            // The fatal checks come before any logging or analytics, and their dialog is shown
            // directly rather than through Application.Instance.Invoke.
            if (HandleFatalException<StackOverflowException>(exception)) { return false; }

            if (HandleFatalException<OutOfMemoryException>(exception))
            {
                return false;
            }

            // A missing project file returns early, so it is neither logged nor shown in the crash
            // dialog.
            if (HandleProjectFileNotFoundException(exception)) { return true; }

            LoggerUtil.ErrorException(logger, "An unhandled exception occurred.", exception);

            if (exception is ReflectionTypeLoadException loadException)
            {
                // Loader exceptions that repeat a message are collapsed by
                // ExceptionMessageComparer, so each distinct message is logged once.
                foreach (Exception e in loadException.LoaderExceptions.Distinct(new ExceptionMessageComparer()))
                {
                    LoggerUtil.ErrorException(logger, "An unhandled reflection type load exception occurred.", e);
                }
            }

            if (!marketRestrictions.ExceptionFeedbackDisabled)
            {
                // Each crash gets a fresh GUID. The event is passed as a factory, so it is
                // constructed only when the manager invokes it.
                Guid oopsId = Guid.NewGuid();
                analyticsEventManager.SendEvent(() => new OopsCrashAnalyticsEvent(oopsId));
            }

            // Marshals the dialog onto the UI thread through Application.Instance.Invoke, whatever
            // thread raised the exception.
            Application.Instance.Invoke(() =>
            {
                ShowExceptionDialog(exception);
            });

            return true;
        }

        private static void ShowExceptionDialog(Exception exception)
        {
            var exceptionDialog = new UnhandledExceptionForm(exception);
            dialogManager.ShowEtoDialog(exceptionDialog);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows the matching inner exception itself, not the outer wrapper, and reports whether
        /// one was found.
        /// </summary>
        private static bool HandleFatalException<T>(Exception ex) where T : Exception
        {
            T fatal = GetInnerExceptionOfType<T>(ex);
            if (fatal == null)
            {
                return false;
            }

            ShowExceptionDialog(fatal);
            return true;
        }

        private static bool HandleProjectFileNotFoundException(Exception ex)
        {
            // Without an initialized core and an open project, there is no project path to compare
            // against.
            if (!ModelerCore.IsInitialized || ModelerCore.Instance.Project == null)
            {
                return false;
            }

            FileNotFoundException fnf = GetInnerExceptionOfType<FileNotFoundException>(ex);
            string projectFilePath = ModelerCore.Instance.Project.FilePath;

            // Applies only when the missing file name equals the project path exactly as an
            // ordinal string. A different or missing FileNotFoundException falls through to normal
            // handling.
            if (fnf == null || fnf.FileName != projectFilePath)
            {
                return false;
            }

            // In the format string, {0} is the expected project path and {1} is a newline, used in
            // pairs to leave blank lines.
            const string message = "The project file could not be found. " +
                "Did you move or rename it? If so, please rename or move it back and retry the operation you started.{1}{1}" +
                "Expected location: {0}{1}{1}" +
                "Note: Moving and renaming the project file should happen while the project is not open in Zenranix Studio Pro.";
            Dialogs.InfoTopLevel(string.Format(message, projectFilePath, Environment.NewLine));

            return true;
        }

        /// <summary>
        /// Walks the InnerException chain starting at ex itself and returns the first exception of
        /// type T, or null. For example, a TargetInvocationException wrapping a
        /// FileNotFoundException yields the inner FileNotFoundException.
        /// </summary>
        private static T GetInnerExceptionOfType<T>(Exception ex) where T : Exception
        {
            Exception exception = ex;
            while (exception != null)
            {
                if (exception is T) { break; }
                exception = exception.InnerException;
            }
            return exception as T;
        }

        #endregion

        #region Nested type ExceptionMessageComparer

        /// <summary>
        /// Treats exceptions as equal when their messages match. A null argument never equals
        /// anything, not even another null. The hash uses the message so it agrees with Equals.
        /// </summary>
        private class ExceptionMessageComparer : IEqualityComparer<Exception>
        {
            public bool Equals(Exception x, Exception y)
            {
                if (x == null || y == null)
                {
                    return false;
                }
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                return x.Message == y.Message;
            }

            public int GetHashCode(Exception obj)
            {
                return obj.Message.GetHashCode();
            }
        }

        #endregion
    }
}
