/*
 * Merge state that adds the merge direction, a revision range, the candidate and chosen branches,
 * and a list of unsafe file paths. It uses those paths to decide which tree conflicts count as
 * resolvable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public class RevMergeState : RevMergeUpdateState
    {
        public RevMergeState(IProject project, MergeType mergeType, IRemoteRepository repository)  : base(project) {
            Repository = repository;
            MergeType = mergeType;
            Branches = new List<IRevLine>();
            UnsafeFilePaths = new List<string>();
        }

        public MergeType MergeType { get; }

        public long StartRevision { get; set; }
        public long EndRevision { get; set; }
        public List<IRevLine> Branches { get; }

        public IRevLine Branch { get; set; }

        public bool MergeEntireBranch { get; set; }

        public bool ReintegrateBranch { get; set; }

        public List<string> UnsafeFilePaths { get; }

        public IRemoteRepository Repository { get; }

        /// <summary>
        /// Tree conflicts can be resolvable only in whole-branch merges, and only when no unsafe
        /// path matches the conflict.
        /// </summary>
        public override bool IsTreeConflictResolvable(string conflictPath, bool isFile) {
            if (!MergeEntireBranch) { return false; }
            return !UnsafeFilePaths.Any(path => this.PathMatchesConflict(path, conflictPath, isFile));
        }

        /// <summary>
        /// Unsafe paths are relative to the project directory, and both sides are made absolute and
        /// lower-cased so that differences in letter case still match. A file conflict needs an
        /// exact match, while a folder conflict matches any unsafe path under it; for example,
        /// C:\P\a matches c:\p\a\b.mpr.
        /// </summary>
        private bool PathMatchesConflict(string path, string conflictPath, bool isFile) {
            var mprPath = Path.GetFullPath(Path.Combine(Project.ProjectDir, path)).ToLowerInvariant();
            var vcsConflictPath = Path.GetFullPath(conflictPath).ToLowerInvariant();

            if (isFile) { return mprPath == vcsConflictPath; }
            return mprPath.StartsWith(vcsConflictPath);
        }
    }
}
