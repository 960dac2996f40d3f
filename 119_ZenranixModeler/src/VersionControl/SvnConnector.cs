/*
 * Runs every Subversion operation the modeler needs, working against both the working copy on disk
 * and the remote repository. Each public method creates a short-lived ISvnClient through the
 * factory, runs one action on it and disposes it. The client is local, built from a working-copy
 * path, or built from a repository URI. Failures either go to the exception handler and become a
 * false return, or are logged and rethrown as VersionControlException. File and directory moves
 * and deletes use Subversion when the source is versioned and the plain file system otherwise.
 * History and tag lists are built from log queries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using File = System.IO.File;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Responsible for the execution of all Subversion calls. Operates on the version control storage.
    /// </summary>
    [Service]
    internal class SvnConnector : ISvnConnector, IVersionControlConnector
    {
        /// <summary>
        /// Number of log entries fetched per request when commit history is read with a filter; the
        /// constructor sets it to 100. Only this class reads it.
        /// </summary>
        public int PageSize { private get; set; }
        private readonly IFileSystem fileSystem;
        private readonly ISvnClientFactory svnClientFactory;
        private readonly IDialogs dialogs;
        private readonly ISvnExceptionHandler svnExceptionHandler;

        /// <summary>
        /// Class logger used by the move and delete methods to record failures before they are
        /// shown in a dialog.
        /// </summary>
        private readonly ILogger logger;

        public SvnConnector(IFileSystem fileSystem, ISvnClientFactory svnClientFactory, IDialogs dialogs, ISvnExceptionHandler svnExceptionHandler)
        {
            this.fileSystem = fileSystem;
            this.svnClientFactory = svnClientFactory;
            this.dialogs = dialogs;
            this.svnExceptionHandler = svnExceptionHandler;

            logger = LogManager.GetCurrentClassLogger();

            PageSize = 100;
        }

        /// <summary>
        /// Logs the Subversion error through the handler and returns the wrapping exception instead
        /// of throwing it, so callers write "throw CreateVersionControlException(...)" and the
        /// stack trace starts at the caller.
        /// </summary>
        private VersionControlException CreateVersionControlException(string message, SvnException svnException)
        {
            svnExceptionHandler.LogSvnException(svnException, message);
            return new VersionControlException(message, svnException);
        }

        /// <summary>
        /// Reads working-copy info for the conflicted file. ConflictOld and ConflictNew are file
        /// names relative to that file's directory, so they are combined with it. When either name
        /// is missing, both out paths are empty and the result is false. Otherwise the result is
        /// true only if both files exist on disk. If the path has no directory part, the combined
        /// paths stay bare file names.
        /// </summary>
        public bool GetConflictedFilePaths(string mineFilePath, out string baseFilePath, out string headFilePath)
        {
            string directory = Path.GetDirectoryName(mineFilePath) ?? string.Empty;
            SvnInfoEventArgs fileInfo = null;

            LocalClientDo(c => c.GetInfo(SvnTarget.FromString(mineFilePath), out fileInfo));

            if (fileInfo.ConflictOld == null || fileInfo.ConflictNew == null)
            {
                baseFilePath = string.Empty;
                headFilePath = string.Empty;
                return false;
            }

            baseFilePath = Path.Combine(directory, fileInfo.ConflictOld);
            headFilePath = Path.Combine(directory, fileInfo.ConflictNew);

            return fileSystem.FileExists(baseFilePath) && fileSystem.FileExists(headFilePath);
        }

        /// <summary>
        /// Classifies the conflict by the base file name: a base file such as
        /// "App.mpr.merge-left.r120" means Reintegration, while one such as "App.mpr.r118" means
        /// Content. No conflict files means None.
        /// </summary>
        public ConflictType DetermineConflictType(string projectFilePath)
        {
            if (!GetConflictedFilePaths(projectFilePath, out var baseFilePath, out var _))
            {
                return ConflictType.None;
            }

            return baseFilePath.Contains(".merge-left.") ? ConflictType.Reintegration : ConflictType.Content;
        }

        public void Ignore(string filePath)
        {
            // Taking the directory from the full path means a bare file name still resolves to the
            // current directory instead of an empty one.
            string directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            // svn:ignore entries are glob patterns in which square brackets form character
            // classes, so they are escaped to match literally: "a[1].txt" becomes "a\[1\].txt".
            string pattern = Path.GetFileName(filePath).Replace("[", "\\[").Replace("]", "\\]");

            Ignore(directory, pattern);
        }

        /// <summary>
        /// Reads svn:ignore on the directory and leaves it untouched when the pattern is already
        /// one of its lines. Otherwise the pattern is appended on a new line, or becomes the whole
        /// value when the property is absent.
        /// </summary>
        public void Ignore(string containingDirectory, string pattern)
        {
            PathClientDo(containingDirectory, client =>
            {
                client.GetProperty(SvnTarget.FromString(containingDirectory), SvnPropertyNames.SvnIgnore, out var propertyValue);

                // Splitting on both '\r' and '\n' leaves empty entries between CRLF pairs, but the
                // exact-match check still finds the pattern on any line.
                if (propertyValue != null && propertyValue.Split(new[] { '\r', '\n' }).Contains(pattern))
                {
                    return;
                }

                // Trim removes a trailing newline before the separator is added, so repeated calls
                // do not build up blank lines.
                propertyValue = (propertyValue == null ? string.Empty : propertyValue.Trim() + Environment.NewLine) + pattern;
                client.SetProperty(containingDirectory, SvnPropertyNames.SvnIgnore, propertyValue);
            });
        }

        public bool IsVersioned(string filePath)
        {
            return LocalClientDo(c => IsVersioned(c, filePath));
        }

        /// <summary>
        /// Shares the caller's client so several checks inside one LocalClientDo do not each create
        /// a new client.
        /// </summary>
        private bool IsVersioned(ISvnClient svnClient, string filePath)
        {
            return GetWorkingCopyFormat(svnClient, filePath) != WorkingCopyFormat.Unversioned;
        }

        public WorkingCopyFormat GetWorkingCopyFormat(string filePath)
        {
            return LocalClientDo(c => GetWorkingCopyFormat(c, filePath));
        }

        /// <summary>
        /// The .svn lookup runs first and no info call is made when it fails. After that, a
        /// successful GetInfo means versioned. An upgrade-required error means an older
        /// working-copy format, reported as Svn18. Any other failure counts as unversioned.
        /// </summary>
        private WorkingCopyFormat GetWorkingCopyFormat(ISvnClient svnClient, string filePath)
        {
            // NOTE: The file or directory we want to check for being versioned may be actually deleted, in which case
            // the Info method below may consider it as being versioned even if the .svn folder was deleted.
            if (!SvnFolderExists(filePath))
            {
                return WorkingCopyFormat.Unversioned;
            }

            try
            {
                // Get info for the specific file requested. By using Info() instead of Status(), we can
                // avoid double-checking the .svn folder, as well as files we're not actually checking.
                svnClient.GetInfo(SvnTarget.FromString(filePath), out var _);
                return WorkingCopyFormat.SvnVersioned;
            }
            catch (SvnException ex) when (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_UPGRADE_REQUIRED)
            {
                return WorkingCopyFormat.Svn18;
            }
            catch
            {
                return WorkingCopyFormat.Unversioned;
            }
        }

        /// <summary>
        /// Checks out into the target directory with a client built for that URI. Subversion errors
        /// go to the handler and give false; other exceptions propagate.
        /// </summary>
        public bool Checkout(Uri urlToCheckout, string targetProjectDirectory)
        {
            using (ISvnClient svnClient = svnClientFactory.CreateClientFromUri(urlToCheckout))
            {
                try
                {
                    return svnClient.CheckOut(new SvnUriTarget(urlToCheckout), targetProjectDirectory);
                }
                catch (SvnException ex)
                {
                    svnExceptionHandler.HandleSvnException(ex, "An error occurred while downloading the project.");
                    return false;
                }
            }
        }

        /// <summary>
        /// The mode splits the work into two halves. The validation checks run unless the mode is
        /// DeleteOnly, and the move runs unless it is DryRunOnly. DryRunOnly therefore only
        /// validates, and DeleteOnly moves without checking. Each failure shows an error dialog and
        /// returns false.
        /// </summary>
        public bool MoveFile(ActionMode mode, string what, string srcFilePath, string dstFilePath)
        {
            if (mode != ActionMode.DeleteOnly)
            {
                var dstDir = Path.GetDirectoryName(dstFilePath) ?? string.Empty;
                if (!fileSystem.DirectoryExists(dstDir))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination directory '{dstDir}' does not exist.");
                    return false;
                }

                // Stops a versioned file from being moved into a directory Subversion does not
                // track, since an svn move needs a versioned destination parent.
                if (IsVersioned(srcFilePath) && !IsVersioned(dstDir))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination directory '{dstDir}' is not yet under version control.");
                    return false;
                }

                if (fileSystem.FileExists(dstFilePath))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination file '{dstFilePath}' already exists.");
                    return false;
                }
            }

            if (mode != ActionMode.DryRunOnly)
            {
                try
                {
                    // A versioned source is moved with svn move, which records the move in the
                    // working copy; an unversioned one is moved as a plain file.
                    if (IsVersioned(srcFilePath))
                        LocalClientDo(c => c.Move(srcFilePath, dstFilePath));
                    else
                        fileSystem.MoveFile(srcFilePath, dstFilePath);
                }
                catch (Exception ex)
                {
                    // The {0} placeholder is filled with the caller's description of the item. The
                    // same text goes to the log and the dialog, and the dialog also shows the full
                    // exception text.
                    const string message = "An error occurred while renaming the {0} on disk.";
                    logger.ErrorException(string.Format(message, what), ex);

                    dialogs.Error(string.Format(message, what), ex.ToString());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A missing source directory counts as success with nothing to do, and an existing
        /// destination is refused. Any exception during the move is logged, shown, and turned into
        /// false.
        /// </summary>
        public bool MoveDirectory(string what, string srcDir, string dstDir)
        {
            if (!fileSystem.DirectoryExists(srcDir))
            {
                return true;
            }

            if (fileSystem.DirectoryExists(dstDir))
            {
                dialogs.Error($"Unable to rename the {what} on disk. The directory '{dstDir}' already exists.");
                return false;
            }

            try
            {
                // One local client handles the whole versioned path. The lambda returns whether
                // the source was versioned, so only an unversioned source falls through to the
                // plain file-system move.
                if (!LocalClientDo(c =>
                {
                    bool isVersionedSrc = IsVersioned(c, srcDir);
                    if (isVersionedSrc)
                    {
                        // ThrowIfNull throws when the destination is a filesystem root, which has
                        // no parent.
                        var dstDirParent = new DirectoryInfo(dstDir).Parent.ThrowIfNull().FullName;
                        if (!IsVersioned(c, dstDirParent))
                        {
                            // The destination's parent must be versioned before svn move can place
                            // the directory inside it, so an unversioned parent is added first.
                            c.Add(dstDirParent);
                        }

                        c.Move(srcDir, dstDir);
                    }

                    return isVersionedSrc;
                }))
                {
                    fileSystem.MoveDirectory(srcDir, dstDir);
                }

                return true;
            }
            catch (Exception ex)
            {
                const string message = "An error occurred while renaming the {0} on disk.";
                logger.ErrorException(string.Format(message, what), ex);

                dialogs.Error(string.Format(message, what), ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// A missing file is a no-op. A versioned file is removed through Delete, so the removal is
        /// scheduled in the working copy. Errors are logged and shown but not rethrown, and the
        /// caller gets no result.
        /// </summary>
        public void DeleteFile(string what, string filePath)
        {
            if (!fileSystem.FileExists(filePath))
            {
                return;
            }

            try
            {
                if (IsVersioned(filePath))
                    Delete(filePath);
                else
                    fileSystem.DeleteFile(filePath);
            }
            catch (Exception ex)
            {
                const string message = "An error occurred while deleting the {0} on disk.";
                logger.ErrorException(string.Format(message, what), ex);

                dialogs.Error(string.Format(message, what), ex.ToString());
            }
        }

        /// <summary>
        /// Same flow as DeleteFile, applied to a directory.
        /// </summary>
        public void DeleteDirectory(string what, string dir)
        {
            if (!fileSystem.DirectoryExists(dir))
            {
                return;
            }

            try
            {
                if (IsVersioned(dir))
                    Delete(dir);
                else
                    fileSystem.DeleteDirectory(dir);
            }
            catch (Exception ex)
            {
                const string message = "An error occurred while deleting the {0} on disk.";
                logger.ErrorException(string.Format(message, what), ex);
                dialogs.Error(string.Format(message, what), ex.ToString());
            }
        }

        /// <summary>
        /// Force lets the deletion go ahead even when the item has local modifications, and
        /// KeepLocal false removes it from disk as well as scheduling the delete.
        /// </summary>
        public void Delete(string path)
        {
            var args = new SvnDeleteArgs
            {
                Force = true,
                KeepLocal = false,
            };

            LocalClientDo(c => c.Delete(path, args));
        }

        /// <summary>
        /// Commits a deletion straight to the repository with the given log message; no working
        /// copy is involved. Subversion errors are logged and rethrown as VersionControlException.
        /// </summary>
        public void RemoteDelete(Uri uri, string logMessage)
        {
            try
            {
                SvnDeleteArgs args = new SvnDeleteArgs { LogMessage = logMessage };
                UriClientDo(uri, c =>
                {
                    c.RemoteDelete(uri, args);
                });
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while removing the path from the repository.", ex);
            }
        }

        /// <summary>
        /// Reverts the path and everything below it (depth infinity). Subversion errors are passed
        /// to the handler here and not rethrown.
        /// </summary>
        public void Revert(string path)
        {
            try
            {
                SvnRevertArgs args = new SvnRevertArgs { Depth = SvnDepth.Infinity };
                LocalClientDo(c => c.Revert(path, args));
            }
            catch (SvnException svnException)
            {
                svnExceptionHandler.HandleSvnException(svnException, $"An error occurred while reverting '{path}'.");
            }
        }

        /// <summary>
        /// Delegates to Revert. Any SvnException that reaches this method is logged and rethrown as
        /// VersionControlException.
        /// </summary>
        public void RevertAll(string path)
        {
            try
            {
                Revert(path);
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while reverting the changes.", ex);
            }
        }

        public bool IsRemoteDirectoryEmpty(Uri url)
        {
            try
            {
                // NOTE: this counts 1 for an empty directory because the directory itself is considered to be present.
                int numberOfItems = 0;
                UriClientDo(url, c => c.List(SvnTarget.FromUri(url), (s, e) => ++numberOfItems));
                // Example: a directory holding two files produces three list callbacks, so the
                // count is 3 and the result is false; an empty directory produces exactly 1.
                return numberOfItems == 1;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while checking the remote directory.", ex);
            }
        }

        /// <summary>
        /// Branch lines are the subdirectories of the repository's "branches" folder.
        /// </summary>
        public IEnumerable<IRevLine> GetBranches(IRevRepository repository)
        {
            return GetBranchesFromFolder(repository, "branches");
        }

        public IRevLine GetBranch(string folderName, string branchName, IRevRepository repository)
        {
            try
            {
                // Single throws InvalidOperationException when no branch or more than one branch
                // has the name. That exception is not a SvnException, so it is not wrapped.
                return GetBranchesFromFolder(repository, folderName).Single(b => b.Name == branchName);
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the branch.", ex);
            }
        }

        /// <summary>
        /// Lists the folder directly under the root URL and turns each subdirectory into a line
        /// through BranchFactory, stamped with its last-changed time. RootUrl is joined to the
        /// folder name by plain concatenation, so it must end with a slash. The argument check
        /// throws inside the try, but as a non-Subversion exception it propagates unwrapped.
        /// </summary>
        private IEnumerable<IRevLine> GetBranchesFromFolder(IRevRepository repository, string folderName)
        {
            try
            {
                if (string.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentException("The folder name must be specified.", nameof(folderName));
                }

                var revLines = new List<IRevLine>();
                var repositoryUri = new System.Uri(repository.RootUrl);

                UriClientDo(repositoryUri, c =>
                {
                    c.List(SvnUriTarget.FromString(repository.RootUrl + folderName), (s, e) =>
                    {
                        // For a root R ending in '/', the entry "feature" in "branches" gives R +
                        // "branches/feature", which becomes the relative URI "branches/feature"
                        // passed to the factory.
                        System.Uri relativeLineUri = repositoryUri.MakeRelativeUri(new System.Uri(repository.RootUrl + folderName + "/" + e.Name));
                        // The listed folder itself comes back with an empty Path and is skipped,
                        // as are files.
                        if (e.Entry.NodeKind == SvnNodeKind.Directory && !string.IsNullOrEmpty(e.Path))
                        {
                            var revLine = BranchFactory.Create(relativeLineUri);
                            revLine.LastChanged = e.Entry.Time;
                            revLines.Add(revLine);
                        }
                    });
                });

                return revLines;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the branches.", ex);
            }
        }

        /// <summary>
        /// Makes a server-side copy of the source URI at the commit's revision onto the target
        /// working copy's URL. The log message names the new line and source, and the "mx:metadata"
        /// revision property holds JSON with the commit's modeler version and the new branch name.
        /// Subversion errors go to the handler and give false.
        /// </summary>
        public bool Branch(Uri sourceUri, ICommitInfo commit, string sourceDescription, IWorkingCopy targetWorkingCopy, string newBranchName)
        {
            try
            {
                    SvnCopyArgs copyArgs = new SvnCopyArgs
                    {
                        Revision = commit.Revision,
                        LogMessage = $"Created branch line '{newBranchName}' from revision {commit.Revision} of {sourceDescription}."
                    };

                    RevisionMetadata metadata = new RevisionMetadata(commit.Metadata.ModelerVersion, newBranchName);
                    copyArgs.LogProperties.Add("mx:metadata", metadata.ToJson());

                    UriClientDo(sourceUri, c => c.RemoteCopy(SvnTarget.FromUri(sourceUri), targetWorkingCopy.Url, copyArgs));

                    return true;
            }
            catch (SvnException ex)
            {
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while creating the branch line.");
                return false;
            }
        }

        public bool Tag(IWorkingCopy workingCopy, ICommitInfo commit, string tagName, string description)
        {
            try
            {
                // The description, when given, is added after a blank line so it stands apart from
                // the generated first line.
                string logMessage = $"Created tagged version '{tagName}' from revision {commit.Revision} of {workingCopy.Branch.Caption}.";

                if (!string.IsNullOrEmpty(description))
                {
                    logMessage += Environment.NewLine + Environment.NewLine + "Description: " + description;
                }

                SvnCopyArgs copyArgs = new SvnCopyArgs
                {
                    Revision = commit.Revision,
                    LogMessage = logMessage
                };

                // Trunk is recorded with an empty line name in the metadata; any other line uses
                // its own name.
                string lineName = workingCopy.Branch is TrunkRevLine ? string.Empty : workingCopy.Branch.Name;
                RevisionMetadata metadata = new RevisionMetadata(commit.Metadata.ModelerVersion, lineName);
                copyArgs.LogProperties.Add("mx:metadata", metadata.ToJson());

                UriClientDo(workingCopy.RootUrl, client =>
                {
                    // Tags live at RootUrl + "tags/" + tagName, so the tag name becomes a single
                    // path segment under "tags".
                    System.Uri target = new System.Uri(workingCopy.RootUrl + "tags/" + tagName);
                    client.RemoteCopy(workingCopy.Url, target, copyArgs);
                });

                return true;
            }
            catch (SvnException ex)
            {
                // A tag path that already exists is logged and reported as success, so creating
                // the same tag twice returns true.
                if (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_FS_ALREADY_EXISTS)
                {
                    svnExceptionHandler.LogSvnException(ex, "Item already exists in the file system");
                    return true;
                }

                svnExceptionHandler.HandleSvnException(ex, "An error occurred while creating the tag.");
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the tag list from the full log of the "tags" folder, from HEAD down to revision
        /// 0, including changed paths and the "mx:metadata" property. A log entry becomes a tag
        /// only when it is a single directory copy, its copy source resolves to trunk or a branch,
        /// and its name parses as a Version. Other entries are skipped silently.
        /// </summary>
        public ICollection<RevTag> GetTags(IRevRepository repository)
        {
            var repositoryUri = new System.Uri(repository.RootUrl);
            var tagsUrl = new System.Uri(repositoryUri, "tags/");

            var revTags = new List<RevTag>();
            var logItems = new List<SvnLogEventArgs>();

            var bulkLogEventHandler = new EventHandler<SvnLogEventArgs>((s, e) =>
            {
                // Detach keeps the event data usable after the callback returns, so the entries
                // can be processed once the log call has finished.
                e.Detach();
                logItems.Add(e);
            });

            try
            {
                var logArgs = new SvnLogArgs
                {
                    Start = SvnRevision.Head,
                    End = 0L,
                    RetrieveProperties =
                    {
                        "mx:metadata"
                    },
                    RetrieveChangedPaths = true,
                    StrictNodeHistory = false
                };

                UriClientDo(repositoryUri, c => c.LogNative(tagsUrl, logArgs, bulkLogEventHandler));
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the tagged versions.", ex);
            }

            foreach (SvnLogEventArgs logItem in logItems)
            {
                // Only commits that changed exactly one path are considered, which is the shape of
                // a commit made by a single remote copy.
                if (logItem.ChangedPaths.Count != 1)
                {
                    continue;
                }

                SvnChangeItem changeItem = logItem.ChangedPaths[0];
                // The entry must be a directory copied from somewhere, with a path longer than
                // "/tags" (5 characters), so the Substring below has something after "/tags/".
                if (!(changeItem.NodeKind == SvnNodeKind.Directory && !string.IsNullOrEmpty(changeItem.CopyFromPath) && !string.IsNullOrEmpty(changeItem.Path) && changeItem.Path.Length > 5))
                {
                    continue;
                }

                var copyFromUri = new System.Uri(changeItem.CopyFromPath, UriKind.Relative);

                IRevLine revisionLine;
                try
                {
                    revisionLine = BranchFactory.Create(copyFromUri);
                    // Copies whose source is neither trunk nor a branch, or that the factory
                    // rejects with ArgumentException, are ignored.
                    if (!(revisionLine is TrunkRevLine || revisionLine is BranchRevLine))
                    {
                        continue;
                    }
                }
                catch (ArgumentException)
                {
                    continue;
                }

                // Strips the 6-character "/tags/" prefix: "/tags/1.2.3" gives "1.2.3", which
                // parses as version 1.2.3. A name such as "release" fails the parse and is
                // skipped.
                string tagName = changeItem.Path.Substring(6);

                Version tagVersion;
                try
                {
                    tagVersion = new Version(tagName);
                }
                catch
                {
                    continue;
                }

                var tag = new RevTag(tagVersion, revisionLine, new CommitInfo(logItem));
                revTags.Add(tag);
            }

            return revTags;
        }

        /// <summary>
        /// Upgrades the working-copy format in place. Subversion errors go to the handler and give
        /// false.
        /// </summary>
        public bool Upgrade(string workingCopyDirectory)
        {
            try
            {
                LocalClientDo(c => c.Upgrade(workingCopyDirectory));

                return true;
            }
            catch (SvnException ex)
            {
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while upgrading the working copy to Subversion 1.9.");
                return false;
            }
        }

        public bool IsUpToDate(string path)
        {
            // Retrieve the status as if we don't have local changes, and check if any change has been remotely updated.
            var changes = GetChanges(path, true);
            return !changes.Any(change => change.IsRemoteUpdated);
        }

        /// <summary>
        /// With ignoreRootDirChanges set, one property-only modification on the root path itself is
        /// not counted as a local change. The comparison is exact string equality against the
        /// status FullPath, so the root must be passed in that same form. Any other change set,
        /// including an empty one, is judged by whether it has entries.
        /// </summary>
        public bool HasLocalChanges(string path, bool ignoreRootDirChanges = false)
        {
            var changes = GetChanges(path);
            if (ignoreRootDirChanges && changes.Count == 1)
            {
                var rootDirChange = changes.First();

                if (rootDirChange.LocalPropertyStatus == ChangeStatus.Modified && rootDirChange.FullPath == path)
                {
                    return false;
                }
            }

            return changes.Any();
        }

        /// <summary>
        /// The destination file is opened before the client call and is always disposed in finally,
        /// even when writing the pristine BASE content fails. Subversion errors are logged and
        /// rethrown as VersionControlException.
        /// </summary>
        public void WriteBaseFile(string versionedFilePath, string destinationPath)
        {
            Stream fileStream = fileSystem.OpenNewFileForWriting(destinationPath);

            try
            {
                LocalClientDo(c => c.Write(new SvnPathTarget(versionedFilePath, SvnRevisionType.Base), fileStream));
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while writing the base file.", ex);
            }
            finally
            {
                fileStream?.Dispose();
            }
        }

        /// <summary>
        /// Returns the revision the working-copy info reports for the item; Subversion errors are
        /// rethrown as VersionControlException.
        /// </summary>
        public long GetRevision(string versionedFilePath)
        {
            try
            {
                return LocalClientDo(client =>
                {
                    client.GetInfo(SvnTarget.FromString(versionedFilePath), out SvnInfoEventArgs info);

                    return info.Revision;
                });
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the revision.", ex);
            }
        }

        /// <summary>
        /// Recursively makes sure every ancestor is versioned before adding the directory, so the
        /// additions happen from the topmost unversioned ancestor downward. Recursion stops at the
        /// first versioned ancestor. If none exists up to the filesystem root, ThrowIfNull throws
        /// when there is no parent left.
        /// </summary>
        public void Add(DirectoryInfo directory)
        {
            var parentDir = directory.Parent.ThrowIfNull();
            if (!IsVersioned(parentDir.FullName))
            {
                Add(parentDir);
            }

            if (!IsVersioned(directory.FullName))
            {
                LocalClientDo(c => c.Add(directory.FullName));
            }
        }

        /// <summary>
        /// The revision comes from the newest log entry for the working copy's URL, not from the
        /// local working revision.
        /// </summary>
        public long GetCurrentRevision(IWorkingCopy workingCopy)
        {
            try
            {
                return GetLastCommit(workingCopy).Revision;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the current revision.", ex);
            }
        }

        /// <summary>
        /// Runs a recursive status query and excludes ignored items. The caller chooses whether
        /// remote status and unchanged items are included. Subversion errors are wrapped directly,
        /// without the handler's logging.
        /// </summary>
        public ICollection<Change> GetChanges(string localDir, bool retrieveRemoteChanges = false, bool retrieveAllEntries = false)
        {
            try
            {
                SvnStatusArgs statusArgs = new SvnStatusArgs
                {
                    Depth = SvnDepth.Infinity,
                    RetrieveAllEntries = retrieveAllEntries,
                    RetrieveIgnoredEntries = false,
                    RetrieveRemoteStatus = retrieveRemoteChanges
                };

                Collection<SvnStatusEventArgs> statuses = null;
                PathClientDo(localDir, c => c.GetStatus(localDir, statusArgs, out statuses));

                return MapSvnStatusEventToChange(statuses);
            }
            catch (SvnException ex)
            {
                throw new VersionControlException("An error occurred while checking for changes on disk.", ex);
            }
        }

        public void CleanUp(string projectDir)
        {
            LocalClientDo(c => c.CleanUp(projectDir));
        }

        /// <summary>
        /// Uses the client's default status options for the single path.
        /// </summary>
        public IEnumerable<Change> GetChangesByFilePath(string filePath)
        {
            Collection<SvnStatusEventArgs> statuses = null;
            LocalClientDo(c => c.GetStatus(filePath, out statuses));

            return MapSvnStatusEventToChange(statuses);
        }

        /// <summary>
        /// Converts each SharpSvn status entry into a Change, translating node kind and both
        /// content and property status.
        /// </summary>
        private ICollection<Change> MapSvnStatusEventToChange(IEnumerable<SvnStatusEventArgs> statuses)
        {
            var changes = new List<Change>();

            foreach (var item in statuses)
            {
                changes.Add(new Change(item.Path, item.FullPath, item.Conflicted, item.IsRemoteUpdated, item.RemoteUpdateRevision, item.Wedged, GetVersionControlNodeKind(item.NodeKind), GetVersionControlStatus(item.LocalContentStatus), GetVersionControlStatus(item.LocalPropertyStatus), item.Revision));
            }

            return changes;
        }

        /// <summary>
        /// Maps statuses one to one. Any value without a case throws ArgumentOutOfRangeException,
        /// so a status SharpSvn adds must be given a case here before it can appear in results.
        /// </summary>
        private ChangeStatus GetVersionControlStatus(SvnStatus svnStatus)
        {
            switch (svnStatus)
            {
                case SvnStatus.Added:
                    return ChangeStatus.Added;
                case SvnStatus.Conflicted:
                    return ChangeStatus.Conflicted;
                case SvnStatus.Deleted:
                    return ChangeStatus.Deleted;
                case SvnStatus.External:
                    return ChangeStatus.External;
                case SvnStatus.Ignored:
                    return ChangeStatus.Ignored;
                case SvnStatus.Incomplete:
                    return ChangeStatus.Incomplete;
                case SvnStatus.Merged:
                    return ChangeStatus.Merged;
                case SvnStatus.Missing:
                    return ChangeStatus.Missing;
                case SvnStatus.None:
                    return ChangeStatus.None;
                case SvnStatus.Zero:
                    return ChangeStatus.Zero;
                case SvnStatus.NotVersioned:
                    return ChangeStatus.NotVersioned;
                case SvnStatus.Modified:
                    return ChangeStatus.Modified;
                case SvnStatus.Obstructed:
                    return ChangeStatus.Obstructed;
                case SvnStatus.Replaced:
                    return ChangeStatus.Replaced;
                case SvnStatus.Normal:
                    return ChangeStatus.Normal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(svnStatus), svnStatus, null);
            }
        }

        /// <summary>
        /// Same one-to-one rule as the status mapping, for node kinds.
        /// </summary>
        private ChangeKind GetVersionControlNodeKind(SvnNodeKind svnNodeKind)
        {
            switch (svnNodeKind)
            {
                case SvnNodeKind.Directory:
                    return ChangeKind.Directory;
                case SvnNodeKind.File:
                    return ChangeKind.File;
                case SvnNodeKind.None:
                    return ChangeKind.None;
                case SvnNodeKind.Unknown:
                    return ChangeKind.Unknown;
                default:
                    throw new ArgumentOutOfRangeException(nameof(svnNodeKind), svnNodeKind, null);
            }
        }

        /// <summary>
        /// Limit 0 with strict node history reads the whole history of this line without following
        /// copies. The last entry, the oldest, is therefore where the line begins.
        /// </summary>
        public ICommitInfo GetFirstCommit(IWorkingCopy workingCopy)
        {
            return GetCommitHistory(workingCopy, 0, true, SvnRevision.Head, null, null).Last();
        }

        /// <summary>
        /// With Start at HEAD and a limit of 1, the only entry returned is the newest commit.
        /// </summary>
        public ICommitInfo GetLastCommit(IWorkingCopy workingCopy)
        {
            return GetCommitHistory(workingCopy, 1, true, SvnRevision.Head, null, null).First();
        }

        public IList<ICommitInfo> GetCommitHistory(IWorkingCopy workingCopy)
        {
            return GetCommitHistory(workingCopy, 0, true, SvnRevision.Head, null);
        }

        /// <summary>
        /// Unlike the other public overloads, this one does not use strict node history, so the log
        /// follows copies back into the line the working copy was copied from.
        /// </summary>
        public IList<ICommitInfo> GetCommitHistory(IWorkingCopy workingCopy, int numberOfCommits, Revision start, Revision end = null, Func<ICommitInfo, bool> filter = null)
        {
            return GetCommitHistory(workingCopy, numberOfCommits, false, start?.ToSvnRevision(), end?.ToSvnRevision(), filter);
        }

        /// <summary>
        /// Without a filter, one log call returns up to numberOfCommits entries, and 0 means no
        /// limit. With a filter, the log is read in pages of PageSize entries going back from
        /// Start, and matching entries are kept until numberOfCommits are found. With a filter and
        /// numberOfCommits 0, the loop stops after the first page with an empty result.
        /// </summary>
        private IList<ICommitInfo> GetCommitHistory(IWorkingCopy workingCopy, int numberOfCommits, bool strictNodeHistory, SvnRevision start, SvnRevision end = null, Func<ICommitInfo, bool> filter = null)
        {
            try
            {
                    var result = new List<ICommitInfo>();

                    var logArgs = new SvnLogArgs
                    {
                        Start = start,
                        End = end ?? 0L,
                        RetrieveProperties =
                        {
                            "mx:metadata",
                            "mx:needs-silent-conversion"
                        },
                        RetrieveChangedPaths = true,
                        StrictNodeHistory = strictNodeHistory
                    };

                    if(filter == null)
                    {
                        logArgs.Limit = numberOfCommits;
                        UriClientDo(workingCopy.RootUrl, c => c.Log(workingCopy.Url, logArgs, result.Add));
                    }
                    else
                    {
                        logArgs.Limit = PageSize;

                        bool hasEnough;

                        do
                        {
                            long latestRevision = 0L;
                            int numberOfRevisions = 0;

                            UriClientDo(workingCopy.RootUrl,c => c.Log(workingCopy.Url, logArgs, item =>
                            {
                                // Entries arrive newest first, so after a page this holds the
                                // oldest revision seen in it.
                                latestRevision = item.Revision;
                                numberOfRevisions++;

                                if (result.Count < numberOfCommits && filter(item))
                                {
                                    result.Add(item);
                                }
                            }));

                            // Continue if the following criteria have not been met:
                            // - The occurrence limit has been exceeded.
                            // - All the revisions have been retrieved.
                            // - The number of revisions retrieved is fewer than the page size, meaning that we have reached the end of the history.
                            hasEnough = result.Count >= numberOfCommits || latestRevision <= 1L || numberOfRevisions < PageSize;

                            if (!hasEnough)
                            {
                                // Example: with PageSize 100, a page ending at revision 612 that
                                // has not found enough matches sets the next Start to 611, so no
                                // entry is read twice.
                                logArgs.Start = latestRevision - 1L;
                            }
                        } while (!hasEnough);
                    }
                

                return result;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the history.", ex);
            }
        }

        /// <summary>
        /// Writes an unversioned copy of the working copy's URL at the given revision into the
        /// target directory. Subversion errors go to the handler and give false.
        /// </summary>
        public bool Export(IWorkingCopy workingCopy, Revision revision, string targetProjectDirectory)
        {
            try
            {
                SvnExportArgs args = new SvnExportArgs { Revision = revision.ToSvnRevision() };

                UriClientDo(workingCopy.RootUrl, c => c.Export(new SvnUriTarget(workingCopy.Url), targetProjectDirectory, args));

                return true;
            }
            catch (SvnException ex)
            {
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while downloading the project.");
                return false;
            }
        }

        /// <summary>
        /// Returns the merge ranges already recorded on the local path for the working copy's URL.
        /// When there is no merge info, or none for that URL, an empty collection is returned.
        /// </summary>
        public SvnMergeRangeCollection GetMergeRanges(string localPath, IWorkingCopy workingCopy)
        {
            SvnAppliedMergeInfo mergeInfo = GetMergeInfo(localPath);
            if (mergeInfo != null && mergeInfo.AppliedMerges.Contains(workingCopy.Url))
            {
                return mergeInfo.AppliedMerges[workingCopy.Url].MergeRanges;
            }

            return new SvnMergeRangeCollection();
        }

        private SvnAppliedMergeInfo GetMergeInfo(string localPath)
        {
            SvnAppliedMergeInfo mergeInfo = null;
            PathClientDo(localPath, client => client.GetAppliedMergeInfo(SvnTarget.FromString(localPath), out mergeInfo));
            return mergeInfo;
        }

        public bool IsTrunk(IRevLine branch)
        {
            return branch is TrunkRevLine;
        }

        public System.Uri GetRepositoryRoot(string filePath)
        {
            return LocalClientDo(c => c.GetRepositoryRoot(filePath));
        }

        public System.Uri GetUriFromWorkingCopy(string filePath)
        {
            return LocalClientDo(c => c.GetUriFromWorkingCopy(filePath));
        }

        public string GetProperty(string filePath, string propertyName)
        {
            string result = string.Empty;
            LocalClientDo(c => c.GetProperty(SvnTarget.FromString(filePath), propertyName, out result));
            return result;
        }

        public void SetProperty(string projectDir, string propertyName, string propertyValue)
        {
            LocalClientDo(c => c.SetProperty(projectDir, propertyName, propertyValue));
        }

        /// <summary>
        /// The client is configured from the working-copy URI but compares the two given URIs, and
        /// it is disposed once the summary has been filled in.
        /// </summary>
        public void GetDiffSummary(System.Uri workingCopyUri, System.Uri source, System.Uri target, SvnDiffSummaryArgs diffSummary, out Collection<SvnDiffSummaryEventArgs> summaryArgs)
        {
            using (ISvnClient client = svnClientFactory.CreateClientFromUri(workingCopyUri))
            {
                client.GetDiffSummary(SvnTarget.FromUri(source), SvnTarget.FromUri(target), diffSummary, out summaryArgs);
            }
        }

        public SvnInfoEventArgs GetInfo(string filePath)
        {
            SvnInfoEventArgs info = null;
            LocalClientDo(c => c.GetInfo(SvnTarget.FromString(filePath), out info));

            return info;
        }

        public void Add(string filePath)
        {
            // Depth Empty adds only the item itself, not the contents of a directory.
            LocalClientDo(c => c.Add(filePath, SvnDepth.Empty));
        }

        public void Move(string sourcePath, string destinationPath)
        {
            LocalClientDo(c => c.Move(sourcePath, destinationPath));
        }

        public void Update(string workingCopyDir, SvnUpdateArgs updateArgs)
        {
            PathClientDo(workingCopyDir, c => c.Update(workingCopyDir, updateArgs));
        }

        /// <summary>
        /// The result is whatever the commit call filled in, and stays null if the client did not
        /// set it.
        /// </summary>
        public SvnCommitResult Commit(string projectDir, SvnCommitArgs commitArgs)
        {
            SvnCommitResult svnResult = null;
            PathClientDo(projectDir, c => c.Commit(projectDir, commitArgs, out svnResult));

            return svnResult;
        }

        public void ClearCachedCredentials()
        {
            LocalClientDo(c => c.ClearCachedCredentials());
        }

        public void Merge(string projectDir, System.Uri source, SvnRevisionRange revisionRange, SvnMergeArgs mergeArgs)
        {
            PathClientDo(projectDir, c => c.Merge(projectDir, SvnTarget.FromUri(source), revisionRange, mergeArgs));
        }

        public void ReintegrationMerge(string projectDir, System.Uri source, SvnReintegrationMergeArgs mergeArgs)
        {
            PathClientDo(projectDir, c => c.ReintegrationMerge(projectDir, SvnTarget.FromUri(source), mergeArgs));
        }

        public void Resolved(string filePath)
        {
            LocalClientDo(c => c.Resolved(filePath));
        }

        /// <summary>
        /// The client is disposed as soon as the action returns, so the action must finish its work
        /// synchronously and keep no reference to the client. Values captured by the lambda, such
        /// as out parameters, are assigned before disposal.
        /// </summary>
        private void LocalClientDo([InstantHandle] Action<ISvnClient> action)
        {
            using (ISvnClient svnClient = svnClientFactory.CreateLocalClient())
            {
                action(svnClient);
            }
        }

        private T LocalClientDo<T>([InstantHandle] Func<ISvnClient, T> action)
        {
            using (ISvnClient svnClient = svnClientFactory.CreateLocalClient())
            {
                return action(svnClient);
            }
        }

        /// <summary>
        /// Builds the client from a working-copy path, for operations that contact the repository
        /// that the path belongs to.
        /// </summary>
        private void PathClientDo(string workingCopyPath, Action<ISvnClient> action)
        {
            using (ISvnClient svnClient = svnClientFactory.CreateClientFromPath(workingCopyPath))
            {
                action(svnClient);
            }
        }

        /// <summary>
        /// Builds the client from a repository URI, for operations that need no working copy.
        /// </summary>
        private void UriClientDo(System.Uri repositoryUri, Action<ISvnClient> action)
        {
            using (ISvnClient svnClient = svnClientFactory.CreateClientFromUri(repositoryUri))
            {
                action(svnClient);
            }
        }

        /// <summary>
        /// Walks up from the directory, or from a file's parent, checking each level for a ".svn"
        /// subfolder, and stops once GetDirectoryName returns null at the root. Example: for
        /// "wc/sub/file.txt", "wc/sub/.svn" is checked first, then "wc/.svn", so a single .svn
        /// folder at the working-copy root is enough. The file itself does not have to exist.
        /// </summary>
        private static bool SvnFolderExists(string filePath)
        {
            for (var potentialSvnFolder = Directory.Exists(filePath) ? filePath : Path.GetDirectoryName(filePath); potentialSvnFolder != null; potentialSvnFolder = Path.GetDirectoryName(potentialSvnFolder))
            {
                if (Directory.Exists(Path.Combine(potentialSvnFolder, ".svn")))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
