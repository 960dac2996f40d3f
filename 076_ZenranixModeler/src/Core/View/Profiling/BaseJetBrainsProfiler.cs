/*
 * Lets the user pick a folder for a profiling snapshot, checks it, creates a timestamped subfolder
 * inside it and returns that subfolder's path as a Result. Derived classes call
 * SelectSnapshotDirectory. Each rejected or failed step shows a warning dialog and returns a
 * failed result carrying the same text. Cancelling the folder dialog is not a failure: it yields a
 * successful empty string. The directory is registered with AddAllowedPath only around its
 * creation, and a finally block unregisters it again.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System;
using System.IO;

namespace Zenranix.Modeler.Core.View.Profiling
{
    abstract class BaseJetBrainsProfiler
    {
        /// <summary>
        /// Warning texts shown to the user and also used as the failure message of the returned
        /// result.
        /// </summary>
        private static readonly LocalizableString NETWORK_DRIVE_WARNING = "Please choose a path on your local disk (i.e. not a network drive).";
        private static readonly LocalizableString INVALID_DRIVE_WARNING = "Please choose a valid path.";
        private static readonly LocalizableString UNAUTHORIZED_ACCESS_DRIVE_WARNING = "You do not have the required permissions to save into this location. Please choose a different path.";
        private static readonly LocalizableString GENERAL_ERROR_DRIVE_WARNING = "Please try again! Creating the directory has failed due to";

        protected readonly IDialogs dialogs;
        protected readonly IFileSystem fileSystem;

        protected BaseJetBrainsProfiler(IDialogs dialogs, IFileSystem fileSystem)
        {
            this.dialogs = dialogs;
            this.fileSystem = fileSystem;
        }

        protected Result<string> SelectSnapshotDirectory()
        {
            string directory = dialogs.SelectFolder("Select the folder to save the profiling report in");

            // A null from the folder dialog means the user cancelled, which returns success with
            // an empty path, so callers detect cancel by an empty value rather than by failure.
            if (directory == null)
            {
                return string.Empty;
            }

            // Empty or nonexistent selections are rejected before any subfolder path is built.
            if (directory.Equals(string.Empty) || !fileSystem.DirectoryExists(directory))
            {
                return ShowWarningAndReturnFailedResult(INVALID_DRIVE_WARNING);
            }

            bool isNetworkDrive;
            try
            {
                // The timestamp has second precision, so two selections within the same second
                // build the same subfolder name. An ArgumentException from building the path or
                // from the network check is reported as an invalid path.
                directory = Path.Combine(directory, "StudioPro-Profiling-Snapshot-" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                isNetworkDrive = fileSystem.IsNetworkDirectory(directory);
            }
            catch (ArgumentException)
            {
                return ShowWarningAndReturnFailedResult(INVALID_DRIVE_WARNING);
            }

            if (isNetworkDrive)
            {
                return ShowWarningAndReturnFailedResult(NETWORK_DRIVE_WARNING);
            }

            // Stays empty only if creation succeeds; each caught exception replaces it with a
            // message.
            LocalizableString createDirWarning = LocalizableString.Empty;
            try
            {
                // The path is allowed only for the CreateDirectory call; the finally removes it
                // again even if AddAllowedPath or creation throws.
                fileSystem.AddAllowedPath(directory);
                try
                {
                    fileSystem.CreateDirectory(directory);
                }
                catch (UnauthorizedAccessException)
                {
                    createDirWarning = UNAUTHORIZED_ACCESS_DRIVE_WARNING;
                }
                catch (Exception e)
                {
                    // Other failures append the exception text, giving the general warning
                    // followed by ": <message>.".
                    createDirWarning = GENERAL_ERROR_DRIVE_WARNING.Concat(": " + e.Message + ".");
                }
            }
            finally
            {
                fileSystem.RemoveAllowedPath(directory);
            }

            if (!createDirWarning.IsEmpty)
            {
                return ShowWarningAndReturnFailedResult(createDirWarning);
            }

            return directory;
        }

        /// <summary>
        /// Shows the warning and wraps the same text in a failure, so the user and the caller see
        /// one message.
        /// </summary>
        private Result<string> ShowWarningAndReturnFailedResult(LocalizableString warning)
        {
            dialogs.Warning(warning);
            return Result.Failure<string>(warning);
        }
    }
}
