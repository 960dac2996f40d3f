/*
 * Moves and deletes resource files and directories on disk. Each operation goes through the first
 * injected version-control handler whose CanHandle accepts the path, and falls back to the plain
 * file system otherwise. Failures are logged and shown to the user in a dialog rather than thrown,
 * and the methods that can refuse return false. MoveFile splits into a validation phase and an
 * execution phase chosen by the action mode, so validation can run on its own before the move is
 * performed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Common
{
  [Service]
  internal class VersionedFileSystemUpdater : IVersionedFileSystemUpdater
  {
    private readonly IFileSystem fileSystem;
    private readonly IDialogs dialogs;
    private readonly IEnumerable<IVersionedResourceHandler> handlers;
    private readonly ILogger logger;

    public VersionedFileSystemUpdater(IFileSystem fileSystem, IDialogs dialogs, IEnumerable<IVersionedResourceHandler> handlers, ILogManager logManager)
    {
      this.fileSystem = fileSystem;
      this.dialogs = dialogs;
      this.handlers = handlers;
      logger = logManager.GetCurrentClassLogger();
    }

    public bool MoveFile(ActionMode mode, string resourceName, string srcFilePath, string dstFilePath)
    {
      // Check runs only this validation block and Do runs only the move below; any other mode
      // value runs both.
      if (mode != ActionMode.Do)
      {
        // GetDirectoryName returns null for a root path, so the empty string is passed on in its
        // place.
        var dstDir = Path.GetDirectoryName(dstFilePath) ?? string.Empty;

        if (!this.fileSystem.DirectoryExists(dstDir))
        {
          this.dialogs.Error("Unable to move the " + resourceName + " on disk. The destination directory '" + dstDir + "' does not exist.");
          return false;
        }

        IVersionedResourceHandler srcHandler, dstDirHandler;
        var srcVcs = this.TryGetHandler(srcFilePath, out srcHandler);
        var dstDirVcs = this.TryGetHandler(dstDir, out dstDirHandler);

        // A versioned source may move only into a versioned directory with the same handler type;
        // an unversioned source may move anywhere, including into a versioned directory.
        if (srcVcs && !dstDirVcs)
        {
          this.dialogs.Error("Unable to move the " + resourceName + " on disk. The destination directory '" + dstDir + "' is not yet under version control.");
          return false;
        }

        if (srcVcs && dstDirVcs && srcHandler.GetType() != dstDirHandler.GetType())
        {
          this.dialogs.Error("Unable to move the " + resourceName + " on disk. The destination directory '" + dstDir + "' is under a different version control system.");
          return false;
        }

        if (this.fileSystem.FileExists(dstFilePath))
        {
          this.dialogs.Error("Unable to move the " + resourceName + " on disk. The destination file '" + dstFilePath + "' already exists.");
          return false;
        }
      }

      if (mode != ActionMode.Check)
      {
        try
        {
          IVersionedResourceHandler handler;
          // The handler is looked up again here because Do mode skips the validation phase where
          // it was first found.
          if (this.TryGetHandler(srcFilePath, out handler))
          {
            handler.MoveFile(srcFilePath, dstFilePath);
          }
          else
          {
            this.fileSystem.MoveFile(srcFilePath, dstFilePath);
          }
        }
        catch (Exception ex)
        {
          var message = "An error occurred while renaming the " + resourceName + " on disk.";
          logger.ErrorException(message, ex);
          this.dialogs.Error(message, ex.ToString());
          return false;
        }
      }

      return true;
    }

    public bool MoveDirectory(string resourceName, string srcDir, string dstDir)
    {
      // A missing source directory counts as success because there is nothing to move.
      if (!this.fileSystem.DirectoryExists(srcDir))
      {
        return true;
      }

      if (this.fileSystem.DirectoryExists(dstDir))
      {
        this.dialogs.Error("Unable to rename the " + resourceName + " on disk. The directory '" + dstDir + "' already exists.");
        return false;
      }

      try
      {
        IVersionedResourceHandler handler;
        if (this.TryGetHandler(srcDir, out handler))
        {
          handler.MoveDirectory(srcDir, dstDir);
        }
        else
        {
          this.fileSystem.MoveDirectory(srcDir, dstDir);
        }

        return true;
      }
      catch (Exception ex)
      {
        var message = "An error occurred while renaming the " + resourceName + " on disk.";
        logger.ErrorException(message, ex);
        this.dialogs.Error(message, ex.ToString());
        return false;
      }
    }

    public void DeleteFile(string resourceName, string filePath)
    {
      // Deleting a missing file does nothing. Errors are reported but not returned, so callers
      // cannot tell whether the delete worked.
      if (!this.fileSystem.FileExists(filePath))
      {
        return;
      }

      try
      {
        IVersionedResourceHandler handler;
        if (this.TryGetHandler(filePath, out handler))
        {
          handler.DeleteFile(filePath);
        }
        else
        {
          this.fileSystem.DeleteFile(filePath);
        }
      }
      catch (Exception ex)
      {
        var message = "An error occurred while deleting the " + resourceName + " on disk.";
        logger.ErrorException(message, ex);
        this.dialogs.Error(message, ex.ToString());
      }
    }

    public void DeleteDirectory(string resourceName, string dir)
    {
      // Same contract as DeleteFile: nothing happens when the directory is absent, and errors are
      // shown and swallowed.
      if (!this.fileSystem.DirectoryExists(dir))
      {
        return;
      }

      try
      {
        IVersionedResourceHandler handler;
        if (this.TryGetHandler(dir, out handler))
        {
          handler.DeleteDirectory(dir);
        }
        else
        {
          this.fileSystem.DeleteDirectory(dir);
        }
      }
      catch (Exception ex)
      {
        var message = "An error occurred while deleting the " + resourceName + " on disk.";
        logger.ErrorException(message, ex);
        this.dialogs.Error("An error occurred while deleting the " + resourceName + " on disk.", ex.ToString());
      }
    }

    public void Revert(string path)
    {
      IVersionedResourceHandler handler;
      // Revert applies only to paths under version control, so an unhandled path throws instead of
      // being reported through a dialog.
      if (!this.TryGetHandler(path, out handler))
      {
        throw new InvalidOperationException("Cannot revert " + path + ".");
      }

      handler.Revert(path);
    }

    private bool TryGetHandler(string path, out IVersionedResourceHandler handler)
    {
      // Handlers are asked in injection order and the first that accepts wins; a null handler
      // means the path is not versioned.
      handler = this.handlers.FirstOrDefault(h => h.CanHandle(path));
      return handler != null;
    }
  }
}
