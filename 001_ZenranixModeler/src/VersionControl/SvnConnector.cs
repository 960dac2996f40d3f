/*
 * Wraps the SharpSvn client behind the version-control interfaces, covering two kinds of work.
 * Working-copy operations are add, move, delete, revert, ignore, status, update and merge;
 * repository operations are checkout, export, branch, tag, history and listings. Each call gets a
 * fresh ISvnClient from the factory, chosen for local use, a working-copy path or a repository
 * URI, and the client is disposed when the action returns, so no client state lives between calls.
 * Repository URLs come from GetRepoUrls, which joins the SVN repository's remote URL and the
 * branch line's relative URL. An SvnException is either reported through the exception handler
 * with a false result, or logged and rethrown as VersionControlException, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using SharpSvn.Security;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Registered as a service and reached through both connector interfaces; its state is only the
    /// injected collaborators and PageSize.
    /// </summary>
    [Service]
    internal class SvnConnector : ISvnConnector, IVersionControlConnector
    {
        private readonly IFileSystem fileSystem;
        private readonly ISvnClientFactory svnClientFactory;
        private readonly IDialogs dialogs;
        private readonly ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider;
        private readonly ISvnExceptionHandler svnExceptionHandler;
        private readonly ILogger logger;

        /// <summary>
        /// Page length for filtered history walks in the private GetCommitHistory; it has no effect
        /// on unfiltered calls. The setter is public but the getter is private, so callers can tune
        /// it but not read it back.
        /// </summary>
        public int PageSize { private get; set; }

        public SvnConnector(IFileSystem fileSystem,
                            ISvnClientFactory svnClientFactory,
                            IDialogs dialogs,
                            ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider,
                            ISvnExceptionHandler svnExceptionHandler,
                            ISignInManager signInManager)
        {
            this.fileSystem = fileSystem;
            this.svnClientFactory = svnClientFactory;
            this.dialogs = dialogs;
            this.svnProjectVersioningInfoProvider = svnProjectVersioningInfoProvider;
            this.svnExceptionHandler = svnExceptionHandler;
            this.logger = LogManager.GetCurrentClassLogger();

            // Default page size of 100 revisions per log request when a history filter is used.
            PageSize = 100;

            // Clear credential cache when a user signs out of the application
            signInManager.UserSignedOut += () => LocalClientDo(c => c.ClearCachedCredentials());
        }

        /// <summary>
        /// Ignores a single file by name in its own directory. The path is made absolute first so
        /// that a relative name still yields a real containing directory.
        /// </summary>
        public void Ignore(string filePath)
        {
            string containingDirectory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            // svn:ignore entries are glob patterns in which square brackets form a character
            // class, so they are escaped to match literally; for example "a[1].txt" becomes
            // "a\[1\].txt".
            string pattern = Path.GetFileName(filePath).Replace("[", "\\[").Replace("]", "\\]");
            Ignore(containingDirectory, pattern);
        }

        /// <summary>
        /// Adds pattern to the svn:ignore property of containingDirectory unless it is already
        /// listed. A client bound to that directory's working copy is used so the property is read
        /// and written on the right copy.
        /// </summary>
        public void Ignore(string containingDirectory, string pattern)
        {
            PathClientDo(containingDirectory, client =>
            {
                string ignorePattern;
                client.GetProperty(SvnTarget.FromString(containingDirectory), "svn:ignore", out ignorePattern);

                if (ignorePattern != null)
                {
                    // Existing values may use CR, LF or CRLF line ends; splitting on both
                    // characters leaves empty pieces, which is harmless for the exact-match check.
                    // A pattern already present returns without touching the property, so repeated
                    // calls do not create duplicates.
                    if (ignorePattern.Split('\r', '\n').Contains(pattern))
                    {
                        return;
                    }
                }

                // Appends on a new line after trimming trailing whitespace; for example an
                // existing "bin\n" plus "obj" gives "bin" + NewLine + "obj". With no existing
                // property the value is just the pattern.
                ignorePattern = (ignorePattern == null ? string.Empty : $"{ignorePattern.Trim()}{Environment.NewLine}") + pattern;
                client.SetProperty(containingDirectory, "svn:ignore", ignorePattern);
            });
        }

        /// <summary>
        /// A path counts as versioned when the versioning-info provider can return info for it;
        /// this choice decides between SVN operations and plain file-system operations below.
        /// </summary>
        private bool IsVersioned(string filePath)
        {
            return svnProjectVersioningInfoProvider.TryGetInfo(filePath).Successful;
        }

        /// <summary>
        /// Checks out the given branch line into targetProjectDirectory. An SvnException is shown
        /// through the handler and reported as false instead of being thrown.
        /// </summary>
        public bool Checkout(IRemoteRepository remoteRepository,
                             IRevLine branchToCheckout,
                             string targetProjectDirectory)
        {
            (_, Uri branchUrl) = GetRepoUrls(remoteRepository, branchToCheckout);

            using (ISvnClient client = svnClientFactory.CreateClientFromUri(branchUrl))
            {
                try
                {
                    return client.CheckOut(new SvnUriTarget(branchUrl), targetProjectDirectory);
                }
                catch (SvnException ex)
                {
                    svnExceptionHandler.HandleSvnException(ex, "An error occurred while downloading the project.");
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Moves a file, splitting the work by mode. Undo skips the checks and only moves, Redo
        /// only runs the checks, and every other mode does both. The result is false after the
        /// first failed check or a failed move.
        /// </summary>
        public bool MoveFile(ActionMode mode, string what, string srcFilePath, string dstFilePath)
        {
            if (mode != ActionMode.Undo)
            {
                string destinationDirectory = Path.GetDirectoryName(dstFilePath) ?? String.Empty;

                if (!fileSystem.DirectoryExists(destinationDirectory))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination directory '{destinationDirectory}' does not exist.");
                    return false;
                }

                // A versioned file can only be moved with svn move into a directory that is itself
                // versioned; otherwise the working copy would lose track of it.
                if (IsVersioned(srcFilePath) && !IsVersioned(destinationDirectory))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination directory '{destinationDirectory}' is not yet under version control.");
                    return false;
                }

                if (fileSystem.FileExists(dstFilePath))
                {
                    dialogs.Error($"Unable to move the {what} on disk. The destination file '{dstFilePath}' already exists.");
                    return false;
                }
            }

            if (mode != ActionMode.Redo)
            {
                try
                {
                    // Versioned files go through svn move so history follows the file; unversioned
                    // files are moved with a plain file-system move.
                    if (IsVersioned(srcFilePath))
                    {
                        LocalClientDo(c => c.Move(srcFilePath, dstFilePath));
                    }
                    else
                    {
                        fileSystem.MoveFile(srcFilePath, dstFilePath);
                    }
                }
                catch (Exception ex)
                {
                    string message = $"An error occurred while renaming the {what} on disk.";
                    logger.ErrorException(message, ex);
                    dialogs.Error(message, ex.ToString());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Renames a directory. A missing source counts as success because there is nothing to
        /// move, while an existing destination is refused with false.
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
                bool isVersioned = IsVersioned(srcDir);

                if (isVersioned)
                {
                    // svn move needs a versioned parent at the target, so an unversioned parent of
                    // dstDir is added to version control first.
                    string parentDir = new DirectoryInfo(dstDir).Parent.ThrowIfNull().FullName;
                    if (!IsVersioned(parentDir))
                    {
                        LocalClientDo(c => c.Add(parentDir));
                    }

                    LocalClientDo(c => c.Move(srcDir, dstDir));
                }
                
                // The unversioned case uses a plain directory move; isVersioned is taken once
                // before the SVN move so this branch cannot also run after it.
                if (!isVersioned)
                {
                    fileSystem.MoveDirectory(srcDir, dstDir);
                }
                
                return true;
            }
            catch (Exception ex)
            {
                string message = $"An error occurred while renaming the {what} on disk.";
                logger.ErrorException(message, ex);
                dialogs.Error(message, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Deletes a file, doing nothing if it is absent. Errors are logged and shown in a dialog
        /// but not rethrown, and no result tells the caller about them.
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
                {
                    // Versioned files are scheduled for deletion through Delete so the removal is
                    // recorded in the working copy.
                    Delete(filePath);
                }
                else
                {
                    fileSystem.DeleteFile(filePath);
                }
            }
            catch (Exception ex)
            {
                string message = $"An error occurred while deleting the {what} on disk.";
                logger.ErrorException(message, ex);
                dialogs.Error(message, ex.ToString());
            }
        }

        /// <summary>
        /// Same pattern as DeleteFile applied to a directory: silent on absence, and errors are
        /// shown but swallowed.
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
                {
                    Delete(dir);
                }
                else
                {
                    fileSystem.DeleteDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                string message = $"An error occurred while deleting the {what} on disk.";
                logger.ErrorException(message, ex);
                dialogs.Error(message, ex.ToString());
            }
        }

        /// <summary>
        /// Schedules path for deletion in the working copy. Force lets items with local
        /// modifications be deleted, and KeepLocal false also removes them from disk.
        /// </summary>
        public void Delete(string path)
        {
            var args = new SvnDeleteArgs
            {
                Force = true,
                KeepLocal = false
            };

            LocalClientDo(c => c.Delete(path, args));
        }

        /// <summary>
        /// Deletes the branch line's URL directly in the repository as a commit with logMessage.
        /// SvnException is logged and rethrown as VersionControlException.
        /// </summary>
        public void RemoteDelete(IRemoteRepository remoteRepository, IRevLine branchLine, string logMessage)
        {
            (_, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

            try
            {
                var args = new SvnDeleteArgs
                {
                    LogMessage = logMessage,
                };

                UriClientDo(branchUrl, c => c.RemoteDelete(branchUrl, args));
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while removing the path from the repository.", ex);
            }
        }

        /// <summary>
        /// Any reported status entry, including root property changes, counts as a change. A call
        /// with only a path binds to this overload, not to the one with the optional flag.
        /// </summary>
        public bool HasLocalChanges(string path)
        {
            return GetChanges(path).Any();
        }

        /// <summary>
        /// Adds a directory to version control by its full path, using the client's default depth
        /// for Add.
        /// </summary>
        public void Add(DirectoryInfo directory)
        {
            LocalClientDo(c => c.Add(directory.FullName));
        }

        public void Add(string filePath)
        {
            // SvnDepth.Empty adds only the named item, never anything beneath it.
            LocalClientDo(c => c.Add(filePath, SvnDepth.Empty));
        }

        public void CleanUp(string projectDir)
        {
            LocalClientDo(c => c.CleanUp(projectDir));
        }

        /// <summary>
        /// Reverts path and everything below it. SvnException is handled by the exception handler
        /// and not rethrown.
        /// </summary>
        public void Revert(string path)
        {
            try
            {
                LocalClientDo(c => c.Revert(path, new SvnRevertArgs
                {
                    Depth = SvnDepth.Infinity
                }));
            }
            catch (SvnException e)
            {
                svnExceptionHandler.HandleSvnException(e, $"An error occurred while reverting '{path}'.");
            }
        }

        /// <summary>
        /// Lists the branch URL and counts entries. The listing also reports the listed directory
        /// itself, so a count of exactly 1 means it has no children.
        /// </summary>
        public bool IsRemoteDirectoryEmpty(IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            (_, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

            try
            {
                int count = 0;
                UriClientDo(branchUrl, c => c.List(SvnTarget.FromUri(branchUrl), (s, e) => count++));
                return count == 1;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while checking the remote directory.", ex);
            }
        }

        public IEnumerable<(IRevLine revLine, DateTime lastModified)> GetBranches(IRemoteRepository repository)
        {
            return GetBranchesFromFolder(repository, "branches");
        }

        /// <summary>
        /// Lists the directories inside a top-level folder of the repository and returns each as a
        /// branch line with its last-change time. RemoteUrl is joined to folderName by plain string
        /// concatenation, so it is expected to end with a slash.
        /// </summary>
        private IEnumerable<(IRevLine line, DateTime date)> GetBranchesFromFolder(IRemoteRepository repository, string folderName)
        {
            // This type check sits outside the try block; the resulting ArgumentException, like
            // the folder-name one, is not an SvnException and reaches the caller unwrapped.
            if (!(repository is SvnRepository svnRepository))
            {
                throw new ArgumentException("SVN connector only works with SVN repositories.", nameof(repository));
            }

            try
            {
                if (string.IsNullOrEmpty(folderName))
                {
                    throw new ArgumentException("The folder name must be specified.", nameof(folderName));
                }

                var revLines = new List<(IRevLine, DateTime)>();
                var repositoryUri = new Uri(svnRepository.RemoteUrl);
                UriClientDo(repositoryUri, c => c.List(SvnUriTarget.FromString(svnRepository.RemoteUrl + folderName), (s, e) =>
                {
                    Uri relativeUri = repositoryUri.MakeRelativeUri(new Uri(svnRepository.RemoteUrl + folderName + "/" + e.Name));

                    // Only directories become branches; the entry with an empty path is the listed
                    // folder itself and is skipped.
                    if (e.Entry.NodeKind == SvnNodeKind.Directory &&
                        !string.IsNullOrEmpty(e.Path))
                    {
                        var branch = SvnBranchFactory.Create(relativeUri);
                        revLines.Add((branch, e.Entry.Time));
                    }
                }));

                return revLines;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the branches.", ex);
            }
        }

        /// <summary>
        /// Creates a branch as a server-side copy of sourceUri at the commit's revision. The commit
        /// also carries an "mx:metadata" revision property holding the commit's modeler version and
        /// the new branch name as JSON. SvnException is reported and turned into false.
        /// </summary>
        public bool Branch(Uri sourceUri,
                           ICommitInfo commit,
                           string sourceDescription,
                           IRemoteRepository remoteRepository,
                           IRevLine targetBranchLine,
                           string newBranchName)
        {
            try
            {
                (_, Uri targetBranchUrl) = GetRepoUrls(remoteRepository, targetBranchLine);

                var copyArgs = new SvnCopyArgs
                {
                    Revision = commit.Revision.ToSvnRevision(),
                    LogMessage = $"Created branch line '{newBranchName}' from revision {commit.Revision} of {sourceDescription}."
                };

                var metadata = new RevisionMetadata(commit.Metadata.ModelerVersion, newBranchName);
                copyArgs.LogProperties.Add("mx:metadata", metadata.ToJson());

                UriClientDo(sourceUri, c => c.RemoteCopy(SvnTarget.FromUri(sourceUri), targetBranchUrl, copyArgs));
                return true;
            }
            catch (SvnException ex)
            {
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while creating the branch line.");
                return false;
            }
        }

        /// <summary>
        /// Creates a tag as a server-side copy of the branch line at the commit's revision, placed
        /// at root + "tags/" + tagName. An optional description is appended to the log message
        /// after a blank line.
        /// </summary>
        public bool Tag(IRemoteRepository remoteRepository, IRevLine branchLine, ICommitInfo commit, string tagName, string description)
        {
            try
            {
                string logMessage = $"Created tagged version '{tagName}' from revision {commit.Revision} of {branchLine.Caption}.";
                if (!string.IsNullOrEmpty(description))
                {
                    logMessage += $"{Environment.NewLine}{Environment.NewLine}Description: {description}";
                }

                var copyArgs = new SvnCopyArgs()
                {
                    Revision = commit.Revision.ToSvnRevision(),
                    LogMessage = logMessage
                };

                // The main line is recorded in the tag metadata with an empty branch name; other
                // lines use their own name.
                string branchName = branchLine is SvnMainLine ? string.Empty : branchLine.Name;
                var metadata = new RevisionMetadata(commit.Metadata.ModelerVersion, branchName);
                copyArgs.LogProperties.Add("mx:metadata", metadata.ToJson());

                (Uri rootUrl, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

                UriClientDo(rootUrl, client =>
                {
                    var targetTagUri = new Uri(rootUrl?.ToString() + "tags/" + tagName);
                    client.RemoteCopy(branchUrl, targetTagUri, copyArgs);
                });

                return true;
            }
            catch (SvnException ex)
            {
                // A tag that already exists is treated as success.
                if (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_FS_ALREADY_EXISTS)
                {
                    // Only logged, with no dialog, since the caller gets true as if the tag were
                    // created.
                    svnExceptionHandler.LogSvnException(ex, "Item already exists in the file system");
                    return true;
                }
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while creating the tag.");
                return false;
            }
        }

        /// <summary>
        /// Reads every revision that touched the tags folder and turns each one that created a
        /// version-numbered tag by copying a branch into a RevTag.
        /// </summary>
        public ICollection<RevTag> GetTags(IRemoteRepository repository)
        {
            var svnRepository = repository as SvnRepository;
            if (repository is SvnRepository==false)
            {
                throw new ArgumentException("SVN connector only works with SVN repositories.", nameof(repository));
            }
            
            var repoUri = new Uri(svnRepository.RemoteUrl);
            var result = new List<RevTag>();

            // Relative resolution against repoUri keeps only the path up to its last slash, so
            // "tags/" lands under the root when RemoteUrl ends with a slash.
            var tagsUrl = new Uri(repoUri, "tags/");
            var logItems = new List<SvnLogEventArgs>();
            try
            {
                var logArgs = new SvnLogArgs
                {
                    Start = SvnRevision.Head,
                    End = 0,
                    RetrieveProperties = { "mx:metadata" },
                    RetrieveChangedPaths = true,
                    StrictNodeHistory = false
                };
                UriClientDo(repoUri, c => c.LogNative(tagsUrl, logArgs, (s, e) => 
                {
                    // SharpSvn log event arguments are only valid during the callback; Detach
                    // keeps their data available for the loop below, after the log call has
                    // returned.
                    e.Detach();
                    logItems.Add(e);
                }));
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the tagged versions.", ex);
            }
            
            foreach (SvnLogEventArgs item in logItems)
            {
                // A tag-creating commit is recognised as exactly one changed path that is a
                // directory copied from somewhere. The length check ensures the path is long
                // enough to hold the "/tags/" prefix before it is cut off.
                if (item.ChangedPaths.Count == 1)
                {
                    SvnChangeItem change = item.ChangedPaths[0];
                    if (change.NodeKind == SvnNodeKind.Directory &&
                        !string.IsNullOrEmpty(change.CopyFromPath) &&
                        !string.IsNullOrEmpty(change.Path) && change.Path.Length >= 6)
                    {
                        IRevLine branch;
                        var uri = new Uri(change.CopyFromPath, UriKind.Relative);
                        try
                        {
                            // The copy source must resolve to the main line or a branch line;
                            // copies from anything else, or paths the factory rejects with
                            // ArgumentException, are skipped.
                            branch = SvnBranchFactory.Create(uri);
                            
                            if (!(branch is SvnMainLine) && !(branch is BranchRevLine))
                            {
                                continue;
                            }
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }

                        const int prefixLength = 6; // /tags/
                        // Removes the six-character prefix: "/tags/1.2.3" gives "1.2.3". The rest
                        // must parse as a System.Version, so "/tags/release" and "/tags/7", which
                        // has only one component, are both skipped.
                        string versionNumber = change.Path.Substring(prefixLength);
                        Version version;
                        try
                        {
                            version = new Version(versionNumber);
                        }
                        catch
                        {
                            continue;
                        }
                        result.Add(new RevTag(new MdaVersion(version.ToString()), branch, new SvnCommitInfo(item)));
                    }
                }
            }

            return result;
        }

        public bool HasLocalChanges(string path, bool ignoreRootDirChanges = false)
        {
            // When ignoreRootDirChanges is set, a single change at the root path whose property
            // status is Modified does not count as a local change. Any other change, or any second
            // change, does count.
            ICollection<Change> changes = GetChanges(path);

            // Change to the root directory (e.g. Setting svn:ignore property) should be ignored
            if (ignoreRootDirChanges && changes.Count == 1)
            {
                Change change = changes.First();
                if (change.LocalPropertyStatus == ChangeStatus.Modified && change.FullPath == path)
                {
                    return false;
                }
            }

            return changes.Any();
        }

        /// <summary>
        /// Runs svn status on localDir at infinite depth, never listing ignored items.
        /// retrieveRemoteChanges asks the server for newer revisions, and retrieveAllEntries
        /// includes unchanged items. The status list is filled through the out parameter inside the
        /// client action and mapped to Change objects.
        /// </summary>
        public ICollection<Change> GetChanges(string localDir, bool retrieveRemoteChanges = false, bool retrieveAllEntries = false)
        {
            try
            {
                var statusArgs = new SvnStatusArgs
                {
                    Depth = SvnDepth.Infinity,
                    RetrieveAllEntries = retrieveAllEntries,
                    RetrieveIgnoredEntries = false,
                    RetrieveRemoteStatus = retrieveRemoteChanges
                };

                Collection<SvnStatusEventArgs> statuses = null;
                PathClientDo(localDir, c => c.GetStatus(localDir, statusArgs, out statuses));

                return statuses.MapSvnStatusEventToChange();
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while checking for changes on disk.", ex);
            }
        }

        public ICommitInfo GetFirstCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            // Logs the whole strict history from Head with a limit of 0. The log runs newest
            // first, so Last() is the oldest commit; Last() throws if the history is empty.
            return GetCommitHistory(remoteRepository, branchLine, 0, true, SvnRevision.Head).Last();
        }

        public ICommitInfo GetLastCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            // Limit 1 from Head yields only the newest commit, which First() returns.
            return GetCommitHistory(remoteRepository, branchLine, 1, true, SvnRevision.Head).First();
        }

        public IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            return GetCommitHistory(remoteRepository, branchLine, 0, true, SvnRevision.Head);
        }

        public IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository,
                                                   IRevLine branchLine,
                                                   int numberOfCommits,
                                                   Revision start,
                                                   Revision end = null,
                                                   Func<ICommitInfo, bool> filter = null)
        {
            // The public overloads with explicit revisions use strictNodeHistory false, so the log
            // follows copies back into the history the branch was copied from. The overloads
            // without revisions stop at the copy point.
            return GetCommitHistory(remoteRepository, branchLine, numberOfCommits, false, start?.ToSvnRevision(), end?.ToSvnRevision(), filter);
        }

        /// <param name="start">When performing a backwards walk, this is the oldest revision.</param>
        /// <param name="end">When performing a forwards walk, this is the oldest revision.</param>
        /// <param name="filter">Optional; the events are sent to the caller until the filter returns false.</param>
        private IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository,
                                                    IRevLine branchLine,
                                                    int numberOfCommits,
                                                    bool strictNodeHistory,
                                                    SvnRevision start,
                                                    SvnRevision end = null,
                                                    Func<ICommitInfo, bool> filter = null)
        {
            try
            {
                (Uri rootUrl, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

                var result = new List<ICommitInfo>();

                // Without an explicit end the walk runs down to revision 0.
                var logArgs = new SvnLogArgs
                {
                    Start = start,
                    End = end ?? 0,
                    RetrieveProperties = { "mx:metadata", "mx:needs-silent-conversion" },
                    RetrieveChangedPaths = true,
                    StrictNodeHistory = strictNodeHistory
                };

                if (filter == null)
                {
                    // Without a filter a single log call returns up to numberOfCommits entries.
                    logArgs.Limit = numberOfCommits;
                    UriClientDo(rootUrl, c => c.Log(branchUrl, logArgs, result.Add));
                }
                else
                {
                    // With a filter the log is read in pages of PageSize. Each entry the filter
                    // accepts is kept until numberOfCommits are collected; entries after that are
                    // still read but dropped.
                    logArgs.Limit = PageSize;
                    bool done;
                    do
                    {
                        long latestRevision = 0;
                        var numberOfRevisions = 0;
                        UriClientDo(rootUrl, c => c.Log(branchUrl, logArgs, item =>
                        {
                            latestRevision = item.Revision.ToSvnRevision().Revision;
                            ++numberOfRevisions;
                            if (result.Count < numberOfCommits && filter.Invoke(item))
                            {
                                result.Add(item);
                            }
                        }));

                        // Paging stops when enough commits are collected, when revision 1 or lower
                        // is reached, or when a page returns fewer entries than PageSize, meaning
                        // the log is exhausted. For example, with PageSize 100 starting at 500, a
                        // full page ending at 401 makes the next page start at 400.
                        done = result.Count >= numberOfCommits || latestRevision <= 1 || numberOfRevisions < PageSize;
                        if (!done)
                        {
                            logArgs.Start = latestRevision - 1;
                        }
                    } while (!done);
                }

                return result;
            }
            catch (SvnException ex)
            {
                throw CreateVersionControlException("An error occurred while retrieving the history.", ex);
            }
        }

        /// <summary>
        /// Writes a clean copy of the branch at the given revision into targetProjectDirectory
        /// without creating a working copy. SvnException is reported and turned into false.
        /// </summary>
        public bool Export(IRemoteRepository remoteRepository,
                           IRevLine branchLine,
                           Revision revision,
                           string targetProjectDirectory)
        {
            try
            {
                (Uri rootUrl, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

                var args = new SvnExportArgs
                {
                    Revision = revision.ToSvnRevision()
                };
                UriClientDo(rootUrl, c => c.Export(new SvnUriTarget(branchUrl), targetProjectDirectory, args));
                return true;
            }
            catch (SvnException ex)
            {
                svnExceptionHandler.HandleSvnException(ex, "An error occurred while downloading the project.");
                return false;
            }
        }

        /// <summary>
        /// Reads the merge info applied to localPath and returns the ranges recorded as merged from
        /// the given branch line's URL. An empty collection is returned when there is no merge info
        /// or nothing from that branch.
        /// </summary>
        public SvnMergeRangeCollection GetMergeRanges(string localPath, IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            (_, Uri branchUrl) = GetRepoUrls(remoteRepository, branchLine);

            SvnAppliedMergeInfo mergeInfo = GetMergeInfo(localPath);
            if (mergeInfo != null && mergeInfo.AppliedMerges.Contains(branchUrl))
            {
                return mergeInfo.AppliedMerges[branchUrl].MergeRanges;
            }

            return new SvnMergeRangeCollection();
        }

        private SvnAppliedMergeInfo GetMergeInfo(string localPath)
        {
            SvnAppliedMergeInfo mergeInfo = null;
            PathClientDo(localPath, client => client.GetAppliedMergeInfo(SvnTarget.FromString(localPath), out mergeInfo));
            return mergeInfo;
        }

        public Uri GetRepositoryRoot(string filePath)
        {
            return LocalClientDo(c => c.GetRepositoryRoot(filePath));
        }

        public Uri GetUriFromWorkingCopy(string filePath)
        {
            return LocalClientDo(c => c.GetUriFromWorkingCopy(filePath));
        }

        /// <summary>
        /// Summarises the differences between two branch lines of the same repository into
        /// summaryArgs. SvnException is not caught here.
        /// </summary>
        public void GetDiffSummary(IRemoteRepository remoteRepository,
                                   IRevLine sourceBranchLine,
                                   IRevLine targetBranchLine,
                                   SvnDiffSummaryArgs diffSummary,
                                   out Collection<SvnDiffSummaryEventArgs> summaryArgs)
        {
            (_, Uri sourceBranchUrl) = GetRepoUrls(remoteRepository, sourceBranchLine);
            (_, Uri targetBranchUrl) = GetRepoUrls(remoteRepository, targetBranchLine);

            using (ISvnClient client = svnClientFactory.CreateClientFromUri(sourceBranchUrl))
            {
                client.GetDiffSummary(
                    SvnTarget.FromUri(sourceBranchUrl),
                    SvnTarget.FromUri(targetBranchUrl),
                    diffSummary,
                    out summaryArgs);
            }
        }

        /// <summary>
        /// Returns the working-copy info for filePath through the out value set inside the client
        /// action.
        /// </summary>
        public SvnInfoEventArgs GetInfo(string filePath)
        {
            SvnInfoEventArgs info = null;
            LocalClientDo(c => c.GetInfo(SvnTarget.FromString(filePath), out info));
            return info;
        }

        public void Move(string sourcePath, string destinationPath)
        {
            LocalClientDo(c => c.Move(sourcePath, destinationPath));
        }

        /// <summary>
        /// Updates the working copy with caller-supplied arguments; a client bound to that working
        /// copy's path is used.
        /// </summary>
        public void Update(string workingCopyDir, SvnUpdateArgs updateArgs)
        {
            PathClientDo(workingCopyDir, c => c.Update(workingCopyDir, updateArgs));
        }

        /// <summary>
        /// Merges the given revision range of the source branch line into the working copy at
        /// projectDir. The caller supplies the range and merge arguments.
        /// </summary>
        public void Merge(string projectDir,
                          IRemoteRepository remoteRepository,
                          IRevLine sourceBranchLine,
                          SvnRevisionRange revisionRange,
                          SvnMergeArgs mergeArgs)
        {
            (_, Uri sourceBranchUrl) = GetRepoUrls(remoteRepository, sourceBranchLine);
            PathClientDo(projectDir, c => c.Merge(projectDir,
                                                  SvnTarget.FromUri(sourceBranchUrl),
                                                  revisionRange,
                                                  mergeArgs));
        }

        /// <summary>
        /// Reintegrates the whole source branch line into the working copy at projectDir. The
        /// revision range is decided by SVN, not by the caller.
        /// </summary>
        public void ReintegrationMerge(string projectDir,
                                       IRemoteRepository remoteRepository,
                                       IRevLine sourceBranchLine,
                                       SvnReintegrationMergeArgs mergeArgs)
        {
            (_, Uri sourceBranchUrl) = GetRepoUrls(remoteRepository, sourceBranchLine);
            PathClientDo(projectDir, c => c.ReintegrationMerge(projectDir,
                                                               SvnTarget.FromUri(sourceBranchUrl),
                                                               mergeArgs));
        }

        /// <summary>
        /// Runs action on a fresh local client and disposes it afterwards. The action must not keep
        /// the client, and InstantHandle marks that it runs before this method returns.
        /// </summary>
        private void LocalClientDo([InstantHandle] Action<ISvnClient> action)
        {
            using (ISvnClient client = svnClientFactory.CreateLocalClient())
            {
                action(client);
            }
        }

        /// <summary>
        /// Same as the void form but returns the action's result; the result is computed before the
        /// client is disposed.
        /// </summary>
        private T LocalClientDo<T>([InstantHandle] Func<ISvnClient, T> action)
        {
            using (ISvnClient client = svnClientFactory.CreateLocalClient())
            {
                return action(client);
            }
        }

        /// <summary>
        /// Runs action on a client the factory creates for this working-copy path, disposing it
        /// afterwards.
        /// </summary>
        private void PathClientDo(string workingCopyPath, Action<ISvnClient> action)
        {
            using (ISvnClient client = svnClientFactory.CreateClientFromPath(workingCopyPath))
            {
                action(client);
            }
        }

        /// <summary>
        /// Runs action on a client the factory creates for this repository URI, disposing it
        /// afterwards.
        /// </summary>
        private void UriClientDo(Uri repositoryUri, Action<ISvnClient> action)
        {
            using (ISvnClient client = svnClientFactory.CreateClientFromUri(repositoryUri))
            {
                action(client);
            }
        }

        /// <summary>
        /// Logs the SVN error with the message and returns, rather than throws, the wrapping
        /// exception, so callers write "throw" themselves and keep the original as the inner
        /// exception.
        /// </summary>
        private VersionControlException CreateVersionControlException(string message, SvnException svnException)
        {
            svnExceptionHandler.LogSvnException(svnException, message);
            return new VersionControlException(message, svnException);
        }

        private static (Uri root, Uri branch) GetRepoUrls(IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            if (!(remoteRepository is SvnRepository svnRepository))
            {
                throw new ArgumentException("SVN connector only works with SVN repositories.", nameof(remoteRepository));
            }

            var rootUrl = new Uri(svnRepository.RemoteUrl);
            // branchLine must be an SvnRevLine; any other type fails the cast with
            // InvalidCastException.
            var branchUrl = new Uri(svnRepository.RemoteUrl + ((SvnRevLine)branchLine).RelativeUrl);
            return (rootUrl, branchUrl);
        }
    }
}
