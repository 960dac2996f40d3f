/*
 * Keeps one baseline of file records for each monitor key and compares a fresh scan against it.
 * TakeSnapshot stores the baseline, and CalculateChanges rescans and replaces the change sets for
 * every key. CanUpdateRunningProject and IsProjectJarUpToDate then give each monitor only its own
 * set. TakeSnapshot must run before CalculateChanges, which otherwise returns false and leaves no
 * changes; Reset drops both the baseline and the changes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    /// <summary>
    /// Records the files under the paths of every registered file system monitor and finds the
    /// files added, changed or removed since; each monitor then judges its own changes.
    /// </summary>
    [Service]
    internal class FileSystemSnapshot : IFileSystemSnapshot
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IList<IFileSystemMonitor> monitors;
        private readonly IFileSystemInfoCollector fileSystemInfoCollector;

        /// <summary>
        /// Per monitor key, the recorded files by full path; null until a snapshot is taken.
        /// </summary>
        private IDictionary<string, IDictionary<string, FileSystemSnapshotInfo>> snapshot;

        /// <summary>
        /// The changes found by the last CalculateChanges, by monitor key.
        /// </summary>
        private readonly IDictionary<string, HashSet<string>> changesPerKey = new Dictionary<string, HashSet<string>>();

        public FileSystemSnapshot([NotNull] IEnumerable<IFileSystemMonitor> monitors, [NotNull] IFileSystemInfoCollector fileSystemInfoCollector)
        {
            // The monitors are copied once, so the same set, in the same order, is scanned and
            // asked on every call.
            this.monitors = monitors.ToList();
            this.fileSystemInfoCollector = fileSystemInfoCollector;
        }

        /// <summary>
        /// A new set on every read, so a caller cannot alter the stored sets; a path seen by two
        /// monitors appears once.
        /// </summary>
        public HashSet<string> Changes => new HashSet<string>(changesPerKey.Values.SelectMany(c => c));

        /// <summary>
        /// The files changed since the snapshot under the paths of the monitor with the given key.
        /// </summary>
        public IEnumerable<string> GetChanges(string key)
        {
            // An unknown key, or any key before changes have been calculated, gives an empty
            // sequence, so that monitor sees no changes.
            return changesPerKey.TryGetValue(key, out var changes) ? changes : Enumerable.Empty<string>();
        }

        public bool TakeSnapshot(IProject project, IProgressInfo progressInfo = null)
        {
            var current = Collect(project, progressInfo);
            if (current == null)
            {
                return false;
            }

            // The baseline is replaced only after a completed scan, so a cancelled scan keeps the
            // previous one.
            snapshot = current;
            return true;
        }

        public void Reset()
        {
            snapshot = null;
            changesPerKey.Clear();
        }

        public bool CalculateChanges(IProject project, IProgressInfo progressInfo = null)
        {
            // Cleared first, so every early return below leaves no changes instead of stale ones.
            changesPerKey.Clear();

            if (snapshot == null)
            {
                logger.Debug("Cannot calculate changes, because no file system snapshot was taken");
                return false;
            }

            var current = Collect(project, progressInfo);
            if (current == null)
            {
                return false;
            }

            foreach (var monitor in monitors)
            {
                // A monitor whose key is missing from the baseline gets an empty "before", so all
                // of its current files count as added; "current" always holds every key because
                // Collect adds one for each monitor.
                var before = snapshot.TryGetValue(monitor.Key, out var b) ? b : new Dictionary<string, FileSystemSnapshotInfo>();
                var after = current[monitor.Key];

                // Added or changed paths: missing before, or different by IsSameAs. Example:
                // before {a, b}, after {a changed, c} gives a and c here, and b is added below as
                // removed.
                var changes = new HashSet<string>(after
                    .Where(file => !before.TryGetValue(file.Key, out var old) || !old.IsSameAs(file.Value))
                    .Select(file => file.Key));
                // Paths in the baseline that are gone now.
                changes.UnionWith(before.Keys.Where(path => !after.ContainsKey(path)));

                changesPerKey[monitor.Key] = changes;
            }

            return true;
        }

        public bool CanUpdateRunningProject(IProject project)
        {
            foreach (var monitor in monitors)
            {
                // Stops at the first monitor that refuses; later monitors are not asked.
                if (!monitor.CanUpdateRunningProject(project, GetChanges(monitor.Key)))
                {
                    logger.Debug($"Cannot update running project, because of file changes seen by {monitor.Key}");
                    return false;
                }
            }

            return true;
        }

        public bool IsProjectJarUpToDate(IProject project)
        {
            // All stops at the first false, and gives true when there are no monitors.
            return monitors.All(monitor => monitor.IsProjectJarUpToDate(project, GetChanges(monitor.Key)));
        }

        /// <summary>
        /// Returns null when the scan was cancelled.
        /// </summary>
        [CanBeNull]
        private IDictionary<string, IDictionary<string, FileSystemSnapshotInfo>> Collect(IProject project, IProgressInfo progressInfo)
        {
            var result = new Dictionary<string, IDictionary<string, FileSystemSnapshotInfo>>();
            foreach (var monitor in monitors)
            {
                var files = new Dictionary<string, FileSystemSnapshotInfo>();
                // Records are keyed by full path, so overlapping paths of one monitor record each
                // file once, with the later path's record kept.
                foreach (var path in monitor.GetPathsToInclude(project))
                {
                    // Cancellation is checked only between paths, so a large directory is scanned
                    // to its end before a request is noticed.
                    if (progressInfo != null && progressInfo.IsCancellationRequested)
                    {
                        return null;
                    }

                    foreach (var info in fileSystemInfoCollector.GetFileSystemInfos(path))
                    {
                        files[info.FullPath] = info;
                    }
                }

                result[monitor.Key] = files;
            }

            return result;
        }
    }
}
