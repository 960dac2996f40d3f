/*
 * Handles unhandled exceptions. If the failure is a missing project file, it only shows an
 * informational message; otherwise it logs the exception and shows the error report dialog. The
 * missing-file check looks through the exception and its inner chain for a FileNotFoundException
 * and compares its file name with the open project's path. That check can only succeed when the
 * core is initialized and a project is loaded.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Main;
using ILogger = Zenranix.Modeler.Utility.Logging.ILogger;

namespace Zenranix.Modeler
{
    public static class ExceptionHandling
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public static void HandleUnhandledException(Exception ex)
        {
            if (HandleProjectFileNotFoundException(ex))
            {
                return;
            }
            LoggerUtil.ErrorException(logger, "Unhandled exception", ex);
            DialogUtils.ShowDialogTopLevel(new UnhandledExceptionForm(ex));
        }

        private static bool HandleProjectFileNotFoundException(Exception ex)
        {
            if (!ModelerCore.IsInitialized || ModelerCore.Instance.Project == null)
            {
                return false;
            }

            var fileNotFoundException = GetInnerExceptionOfType<FileNotFoundException>(ex);
            var projectFile = ModelerCore.Instance.Project.FilePath;

            // The check uses plain string inequality, so a file name that differs from the project
            // path in case or form falls through to the generic dialog.
            if (fileNotFoundException == null || fileNotFoundException.FileName != projectFile)
            {
                return false;
            }

            Dialogs.InfoTopLevel(
                $"The project file could not be found. Did you move or rename it? If so, please rename or move it back and retry the operation you started.{Environment.NewLine}{Environment.NewLine}Expected location: {projectFile}{Environment.NewLine}{Environment.NewLine}Note: Moving and renaming the project file should happen while the project is not open in Zenranix Studio Pro.");
            return true;
        }

        /// <summary>
        /// Returns the outermost exception in the chain that is a T, testing ex itself before its
        /// inner exceptions; returns null when ex is null or nothing matches.
        /// </summary>
        private static T? GetInnerExceptionOfType<T>(Exception ex) where T : Exception
        {
            var currentException = ex;
            while (currentException != null)
            {
                if (currentException is T castedException)
                {
                    return castedException;
                }

                currentException = currentException.InnerException;
            }

            return null;
        }
    }
}
