/*
 * Moves and deletes files and directories on disk. Each operation goes through the first injected
 * version-control handler whose CanHandle accepts the path, or through the plain file system when
 * no handler does. Failures are logged and shown in an error dialog rather than thrown, and the
 * move methods report them as a false result. MoveFile can be split through its ActionMode into a
 * check pass and a move pass. Revert is the only operation that requires a handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Common
{
    [Service]
    internal class VersionedFileSystemUpdater : IVersionedFileSystemUpdater
    {
        private readonly IFileSystem fileSystem;
        private readonly IDialogs dialogs;
        /// <summary>
        /// When several handlers accept a path, their order decides which one is used, because
        /// TryGetHandler takes the first match.
        /// </summary>
        private readonly IEnumerable<IVersionedResourceHandler> handlers;
        private readonly ILogger logger;

        public VersionedFileSystemUpdater(IFileSystem fileSystem, IDialogs dialogs, IEnumerable<IVersionedResourceHandler> handlers, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.dialogs = dialogs;
            this.handlers = handlers;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Mode Check runs only the checks, Do runs only the move, and any other mode runs both in
        /// turn. Returns false, after showing an error, when a check or the move fails.
        /// </summary>
        public bool MoveFile(ActionMode mode, string resourceName, string srcFilePath, string dstFilePath)
        {
            //Check dirs
            if (mode != ActionMode.Do)
            {
                // Falls back to an empty string when the destination has no directory part, so the
                // existence check then runs on "".
                string dstDir = Path.GetDirectoryName(dstFilePath) ?? string.Empty;
                if (!fileSystem.DirectoryExists(dstDir))
                {
                    dialogs.Error("Unable to move the {0} on disk. The destination directory '{1}' does not exist.".I18n(resourceName, dstDir));
                    return false;
                }
                // Handlers are asked about the destination directory rather than the destination
                // file, because the file does not exist yet. A versioned source cannot move into
                // an unversioned directory, but an unversioned source may move anywhere.
                if (TryGetHandler(srcFilePath, out _) && !TryGetHandler(dstDir, out _))
                {
                    dialogs.Error("Unable to move the {0} on disk. The destination directory '{1}' is not yet under version control.".I18n(resourceName, dstDir));
                    return false;
                }
                // Two handlers count as the same system when they have the same runtime type, even
                // if they are different instances.
                if (TryGetHandler(srcFilePath, out IVersionedResourceHandler srcHandler) && TryGetHandler(dstDir, out IVersionedResourceHandler dstHandler) && srcHandler.GetType() != dstHandler.GetType())
                {
                    dialogs.Error("Unable to move the {0} on disk. The destination directory '{1}' is under a different version control system.".I18n(resourceName, dstDir));
                    return false;
                }
                if (fileSystem.FileExists(dstFilePath))
                {
                    dialogs.Error("Unable to move the {0} on disk. The destination file '{1}' already exists.".I18n(resourceName, dstFilePath));
                    return false;
                }
            }

            //Move
            if (mode != ActionMode.Check)
            {
                // In Do mode none of the checks above run before this move.
                try
                {
                    if (TryGetHandler(srcFilePath, out IVersionedResourceHandler handler))
                    {
                        handler.MoveFile(srcFilePath, dstFilePath);
                    }
                    else
                    {
                        fileSystem.MoveFile(srcFilePath, dstFilePath);
                    }
                }
                catch (Exception e)
                {
                    var error = "An error occurred while renaming the " + resourceName + " on disk.";
                    logger.ErrorException(error, e);
                    dialogs.Error(error, e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A missing source directory counts as success, since there is nothing to move. Unlike
        /// MoveFile, there is no separate check mode, and the only refusal is an existing
        /// destination.
        /// </summary>
        public bool MoveDirectory(string resourceName, string srcDir, string dstDir)
        {
            if (!fileSystem.DirectoryExists(srcDir))
            {
                return true;
            }

            //Check dirs
            if (fileSystem.DirectoryExists(dstDir))
            {
                dialogs.Error("Unable to rename the {0} on disk. The directory '{1}' already exists.".I18n(resourceName, dstDir));
                return false;
            }

            //Move
            try
            {
                if (TryGetHandler(srcDir, out IVersionedResourceHandler handler))
                {
                    handler.MoveDirectory(srcDir, dstDir);
                }
                else
                {
                    fileSystem.MoveDirectory(srcDir, dstDir);
                }
                return true;
            }
            catch (Exception e)
            {
                var error = "An error occurred while renaming the {0} on disk.".I18n(resourceName);
                logger.ErrorException((string)error, e);
                dialogs.Error(error, e);
                return false;
            }
        }

        /// <summary>
        /// A missing file is ignored. Errors are logged and shown but not returned, so the caller
        /// cannot tell whether the delete happened.
        /// </summary>
        public void DeleteFile(string resourceName, string filePath)
        {
            if (!fileSystem.FileExists(filePath))
            {
                return;
            }

            try
            {
                if (TryGetHandler(filePath, out IVersionedResourceHandler handler))
                {
                    handler.DeleteFile(filePath);
                }
                else
                {
                    fileSystem.DeleteFile(filePath);
                }
            }
            catch (Exception e)
            {
                var error = "An error occurred while deleting the " + resourceName + " on disk.";
                logger.ErrorException(error, e);
                dialogs.Error(error, e);
            }
        }

        /// <summary>
        /// Follows the same rules as DeleteFile: a missing directory is ignored, and failures only
        /// reach the log and the user.
        /// </summary>
        public void DeleteDirectory(string resourceName, string dir)
        {
            if (!fileSystem.DirectoryExists(dir))
            {
                return;
            }

            try
            {
                if (TryGetHandler(dir, out IVersionedResourceHandler handler))
                {
                    handler.DeleteDirectory(dir);
                }
                else
                {
                    fileSystem.DeleteDirectory(dir);
                }
            }
            catch (Exception e)
            {
                var error = "An error occurred while deleting the " + resourceName + " on disk.";
                logger.ErrorException(error, e);
                dialogs.Error(error, e);
            }
        }

        /// <summary>
        /// A path that no handler accepts throws InvalidOperationException instead of showing a
        /// dialog.
        /// </summary>
        public void Revert(string path)
        {
            if (!TryGetHandler(path, out IVersionedResourceHandler handler))
            {
                throw new InvalidOperationException("Cannot revert " + path + ".");
            }

            handler.Revert(path);
        }

        /// <summary>
        /// Picks the first handler that accepts the path, in the order the handlers were injected;
        /// when none does, the result is false and handler is null.
        /// </summary>
        private bool TryGetHandler(string path, out IVersionedResourceHandler handler)
        {
            handler = handlers.FirstOrDefault(h => h.CanHandle(path));
            return handler != null;
        }
    }
}
