/*
 * Brings an SVN working copy in line with what is on disk. Execute first sets ignore rules for the
 * merge marker file, the lock directory, the lock file and the project's *.launch files. It then
 * reads the changes under the project directory and passes each one, shortest path first, to
 * HandleStatus, which adds, deletes, ignores or moves the item depending on its local status.
 * After each pass it reads the changes again, keeps only the Missing ones, and repeats until none
 * are left. Version control and SVN errors are logged and returned as failures, except some SVN
 * entry errors, which are rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using ChangeKind = Zenranix.Modeler.VersionControl.Api.ChangeKind;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnDoFileManagementOperation : IDoFileManagementOperation
{
    private readonly ISvnConnector svnConnector;
    private readonly IFileLocker fileLocker;
    private readonly ISvnExceptionHandler svnExceptionHandler;
    private readonly IFileSystem fileSystem;

    public SvnDoFileManagementOperation(ISvnConnector svnConnector,
                                        IFileLocker fileLocker,
                                        ISvnExceptionHandler svnExceptionHandler,
                                        IFileSystem fileSystem)
    {
        this.svnConnector = svnConnector;
        this.fileLocker = fileLocker;
        this.svnExceptionHandler = svnExceptionHandler;
        this.fileSystem = fileSystem;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IDoFileManagementOperation), VersionControlSystem.Svn);

    public Result Execute(DoFileManagementRequest request)
    {
        try
        {
            svnConnector.Ignore(request.MergeMarkerFilePath);
            svnConnector.Ignore(fileLocker.GetLockDirPath(request.ProjectDirectory));
            svnConnector.Ignore(fileLocker.GetLockFilePath(request.ProjectFilePath));
            // Unlike the three calls above, which each pass a single path, this call gives a file
            // pattern that applies inside the project directory.
            svnConnector.Ignore(request.ProjectDirectory, "*.launch");

            List<Change> changes = svnConnector.GetChanges(request.ProjectDirectory)
                                               .ToList();

            // The first pass sees every status; later passes see only Missing entries.
            while (changes.Count > 0)
            {
                // Sorting by path length puts a folder before the items inside it, because a
                // parent path is a prefix of its children's paths: "a" (length 1) is handled
                // before "a/b.txt".
                foreach (Change change in changes.OrderBy(s => s.FullPath.Length))
                {
                    // The whole list is passed so HandleStatus can find another entry with the
                    // same path in different letter case.
                    HandleStatus(request, change, changes);
                }

                changes = svnConnector.GetChanges(request.ProjectDirectory)
                                      .ToList()
                                      .FindAll(s => s.LocalContentStatus == ChangeStatus.Missing);
            }

            return Result.Success();
        }
        catch (VersionControlException e)
        {
            svnExceptionHandler.LogVersionControlException(e);
            return Result.Failure(e);
        }
        catch (SvnEntryException e)
        {
            //Tree conflicts within the project are might be incompatible between versions and might be the cause of the error
            svnExceptionHandler.LogSvnException(e, Resources.HandleDiskChangesErrorMessage);
            // This case needs both the error code and the message text about a conflicting delete;
            // the failure carries the affected targets.
            if (e.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_INVALID_OP_ON_CWD &&
                e.Message.Contains("conflict while calling 'delete'"))
            {
                return Result.Failure(Resources.ConflictPreventsCommit, e.Targets);
            }
            if (e.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_UNSUPPORTED_FORMAT)
            {
                return Result.Failure(Resources.DirectoryContainsVersonControlInfo, e.Targets);
            }

            // Any other entry error is rethrown after logging, and the SvnException clause below
            // does not catch it because it is thrown from a sibling clause.
            throw;
        }
        catch (SvnException e)
        {
            svnExceptionHandler.LogSvnException(e, Resources.HandleDiskChangesErrorMessage);
            // The message is the resource text, a newline and the SVN message, and the exception
            // is attached to the failure.
            return Result.Failure(Resources.HandleDiskChangesErrorMessage + "\n" + e.Message)
                         .WithException(e);
        }
    }

    /// <summary>
    /// Statuses other than NotVersioned, Ignored and Missing fall through every branch and are left
    /// alone.
    /// </summary>
    private void HandleStatus(DoFileManagementRequest request,
                              Change change,
                              IEnumerable<Change> changes)
    {
        string fullPath = change.FullPath;

        if (change.LocalContentStatus == ChangeStatus.NotVersioned)
        {
            //Workaround converted file
            bool IsCaseConvertedFileOrFolder()
            {
                // The check passes only if the parent directory exists and a top-level search of
                // it for the file name returns a path equal to fullPath under the default string
                // comparison.
                string parentDir = Path.GetDirectoryName(fullPath);
                string fileName = Path.GetFileName(fullPath);
                return fileSystem.DirectoryExists(parentDir)
                       &&
                       fileSystem.GetFilesInDirectory(parentDir, fileName, SearchOption.TopDirectoryOnly).Contains(fullPath);
            }

            // Because && binds tighter than ||, this reads as (file and the check above) or
            // (directory that exists). An unversioned item that meets neither condition is not
            // added.
            if (change.ChangeKind == ChangeKind.File && IsCaseConvertedFileOrFolder() ||
                change.ChangeKind == ChangeKind.Directory && fileSystem.DirectoryExists(fullPath))
            {
                svnConnector.Add(fullPath);
            }
        }
        else if (change.LocalContentStatus == ChangeStatus.Ignored)
        {
            // An ignored item is deleted unless a Missing entry has the same path ignoring case.
            // That pair is handled by the Missing branch, which moves it.
            if (!changes.Any(s => s.FullPath.EqualsIgnoreCase(fullPath) && s.LocalContentStatus == ChangeStatus.Missing))
            {
                svnConnector.Delete(fullPath);
            }
        }
        else if (change.LocalContentStatus == ChangeStatus.Missing)
        {
            // On later passes the list holds only Missing entries, so this lookup finds nothing
            // and the item is ignored or deleted instead.
            Change matchingVersionedItem = changes.FirstOrDefault(s => s.FullPath.EqualsIgnoreCase(fullPath)
                                                                       && s.LocalContentStatus == ChangeStatus.Ignored);
            // The ignore-file test comes before the move, so a matching ignore file is only marked
            // as ignored.
            if (RevUtil.IsIgnoreFile(request.ProjectName, request.ProjectDirectory, fullPath))
            {
                svnConnector.Ignore(fullPath);
            }
            else if (matchingVersionedItem != null)
            {
                // Also handles filename change
                string temporaryFilename = fullPath + Guid.NewGuid();
                svnConnector.Move(matchingVersionedItem.FullPath, temporaryFilename);
                svnConnector.Move(temporaryFilename, fullPath);
            }
            else
            {
                svnConnector.Delete(fullPath);
            }
        }
    }
}
