using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Implements caching of information about parts of same changes that are not stored in database.
    /// In this list would be:
    /// * changes in templates folder (currently mprcontents.zip technically)
    /// * changes to files in Documents folder
    /// </summary>
    public class FileSystemStatusCache
    {
        /// <summary>
        /// Services used to fetch on-disk changes; the same project directory is passed to both the
        /// operation lookup and its execution.
        /// </summary>
        private readonly IProject project;
        private readonly IVersionControlManager versionControlManager;
        /// <summary>
        /// Refilled by each Refresh. Items hands out a copy, so callers never see it change under
        /// them.
        /// </summary>
        private readonly List<FileStatusItem> items;

        public FileSystemStatusCache(IProject project, IVersionControlManager versionControlManager)
        {
            this.project = project;
            this.versionControlManager = versionControlManager;
            items = new List<FileStatusItem>();
        }

        /// <summary>
        /// Returns the list of changes that were cached via last call to <see cref="Refresh"/> method.
        /// Old cached values available until a first call to <see cref="Refresh"/> method.
        /// </summary>
        public IEnumerable<FileStatusItem> Items { get { return items.ToList(); } }

        /// <summary>
        /// Refreshes a cached list of changes from underlying VCS.
        /// </summary>
        /// <param name="progressInfo"></param>
        public bool Refresh([CanBeNull] IProgressInfo progressInfo)
        {
            // progressInfo may be null; in that case no message is reported.
            if (progressInfo != null)
                progressInfo.ReportMessage("Refreshing file system status information...");

            // The list is cleared before the status call, so a failed call leaves the cache empty
            // rather than holding the previous result.
            items.Clear();
            
            var statusCall = versionControlManager.GetOperation<IGetChangesOnDiskOperation>(project.ProjectDir).Execute(project.ProjectDir);
            if (!statusCall.IsOk)
            {
                return false;
            }
            items.AddRange(GetChangesOnDisk(project.ProjectDir, statusCall.OkValue));
            return true;
        }

        private static IEnumerable<FileStatusItem> GetChangesOnDisk(string projectDir, IEnumerable<FileChange> changes)
        {
            var items = new List<FileStatusItem>();

            // MPR-related files are left out. Each remaining change lands in at most one branch:
            // conflicted wins over deleted, and deleted wins over added.
            foreach (FileChange fileChange in changes.Where(change => !MprUtils.IsMprRelatedFile(change.FullPath)))
            {
                var filepath = fileChange.FullPath;

                if (fileChange.IsConflicted)
                {
                    // Tree conflicts (deleted or added) are recorded for files and directories
                    // alike. A content conflict is recorded only for files, so a conflicted
                    // directory with neither flag yields nothing.
                    if (fileChange.IsDeleted || fileChange.IsAdded)
                        items.Add(new FileTreeConflictStatusItem(fileChange, projectDir));
                    else if (!fileChange.IsDirectory)
                        items.Add(new FileContentConflictStatusItem(fileChange, projectDir));
                }
                else if (fileChange.IsDeleted)
                {
                    // A deleted directory produces no item of its own.
                    if (!fileChange.IsDirectory)
                        items.Add(new FileDeletedStatusItem(fileChange, projectDir));
                }
                else if (fileChange.IsAdded)
                {
                    // An added directory is replaced by one added item per file found beneath it,
                    // at any depth.
                    if (fileChange.IsDirectory)
                        AddUnversionedFiles(projectDir, items, filepath);
                    else
                        items.Add(new FileAddedStatusItem(fileChange, projectDir));
                }
                else
                {
                    if (!fileChange.IsDirectory)
                        items.Add(new FileModifiedStatusItem(fileChange, projectDir));
                }
            }

            return items.Distinct();
        }

        private static void AddUnversionedFiles(string projectDir, ICollection<FileStatusItem> items, string unversionedDirectory)
        {
            // Subversion's .svn folder is never listed, at any depth.
            if (Path.GetFileName(unversionedDirectory) == ".svn")
                return;
            
            // Symbolic links in .svn folder cause an exception
            if (FileSystem.IsSymbolicLink(unversionedDirectory))
                return;

            // recursive call for unversioned directory
            foreach (var path in Directory.GetFileSystemEntries(unversionedDirectory))
            {
                // Directories recurse, and only files become items, so an empty added directory
                // contributes nothing. An unreadable directory makes GetFileSystemEntries throw,
                // and that exception leaves Refresh.
                if (FileSystem.IsDirectory(path))
                {
                    AddUnversionedFiles(projectDir, items, path);
                }
                else
                {
                    var added = new FileChange(path, false, true, false, false, FileTreeConflictType.None);
                    items.Add(new FileAddedStatusItem(added, projectDir));
                }
            }
        }
    }

}
