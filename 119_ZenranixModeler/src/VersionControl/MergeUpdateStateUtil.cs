/*
 * Extension methods over IMergeUpdateState for merge and update handling: getting its project,
 * flagging a conflict on the project file, and deciding whether a tree conflict can be resolved.
 * Only the RevMergeUpdateState and SvnMergeState implementations are acted on. With any other
 * implementation, GetProject throws and IsTreeConflictResolvable returns false.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;
using System.IO;

namespace Zenranix.Modeler.VersionControl {
	internal static class MergeUpdateStateUtil {
		[Obsolete("Terrible way of doing this. Burn it when we have IProject type in a common assembly.")]
		public static IProject GetProject(this IMergeUpdateState mergeUpdateState) {
            if (mergeUpdateState is RevMergeUpdateState revMergeUpdateState) {
                return revMergeUpdateState.Project;
            }
            throw new ArgumentException("The argument is an expected implementation of IMergeUpdateState.", nameof(mergeUpdateState));
		}

        public static void HandleConflict(this IMergeUpdateState mergeUpdateState, string path) {
	        // The project file path is made relative to the project directory and compared
	        // ignoring case, so path must be relative to that same directory. A match only ever
	        // sets the flag to true; nothing here clears it.
	        var isConflictProject = mergeUpdateState.ProjectFilePath.ToRelativePath(mergeUpdateState.ProjectDirectory).EqualsIgnoreCase(path);
			if (isConflictProject) mergeUpdateState.SetIsProjectFileConflicted(true);
		}

		public static bool IsTreeConflictResolvable(this IMergeUpdateState mergeUpdateState, string conflictPath, bool isFile) {
			if (!(mergeUpdateState is SvnMergeState mergeState)) return false;
			if (!mergeState.MergeEntireBranch) return false;

			// A conflict is resolvable only when no unsafe path matches it, so an empty
			// UnsafeFilePaths list makes this return true.
			return !mergeState.UnsafeFilePaths.Any(path => PathMatchesConflict(mergeState, path, conflictPath, isFile));
		}

		private static bool PathMatchesConflict(SvnMergeState mergeState, string path, string conflictPath, bool isFile) {
			// Unsafe paths are resolved against the project directory, while conflictPath is
			// expanded as given. Both are lowercased, so the comparisons below ignore case.
			var unsafePath = Path.GetFullPath(Path.Combine(mergeState.ProjectDirectory, path)).ToLowerInvariant();
			var conflictFullPath = Path.GetFullPath(conflictPath).ToLowerInvariant();

			// Conflict occured on file. Unsafe path and conflict path must match exactly.
			if (isFile) return unsafePath == conflictFullPath;
			// Conflict occured on directory. Conflict path must be in unsafe path. Unsafe path can still be bigger (eg subdirectory or unsafe file is in it)
			return unsafePath.StartsWith(conflictFullPath);
		}
	}
}
