/*
 * Extension helpers over ICheckConflictState that reach the concrete state classes through type
 * tests. They fetch the project from a RevCheckConflictState and flag the project file as
 * conflicted when a reported path names it. They also decide whether a tree conflict can be
 * resolved during an SVN whole-branch merge, which uses PathMatchesConflict to compare normalized,
 * lowercased full paths.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal static class CheckConflictStateUtil
    {
        [Obsolete("Terrible way of doing this. Burn it when we have IProject type in a common assembly.")]
        public static IProject GetProject(this ICheckConflictState checkConflictState)
        {
            // Only a RevCheckConflictState carries the project; any other implementation reaches
            // the throw below.
            if (checkConflictState is RevCheckConflictState state)
            {
                return state.Project;
            }

            throw new ArgumentException(
                $"The argument is an expected implementation of {nameof(ICheckConflictState)}.",
                nameof(checkConflictState)
            );
        }

        /// <summary>
        /// Handles the conflicts according to the general rules
        /// </summary>
        /// <param name="checkConflictState">The check conflict state.</param>
        /// <param name="path">The path.</param>
        public static void HandleConflict(this ICheckConflictState checkConflictState, string path)
        {
            // The project file path is made relative to the project directory and compared
            // case-insensitively with the reported path. A match only ever sets the flag to true,
            // and a non-matching path leaves the flag as it was.
            if (StringUtil.EqualsIgnoreCase(
                    PathUtil.ToRelativePath(checkConflictState.ProjectFilePath, checkConflictState.ProjectDirectory),
                    path))
            {
                checkConflictState.SetIsProjectFileConflicted(true);
            }
        } 

        public static bool IsTreeConflictResolvable(this ICheckConflictState checkConflictState, string conflictPath, bool isFile)
        {
            if (!(checkConflictState is SvnMergeState mergeState))
            {
                return false;
            }

            if (!mergeState.MergeEntireBranch)
            {
                return false;
            }

            // The conflict is resolvable only when no unsafe path matches it, so an empty
            // UnsafeFilePaths list makes any tree conflict resolvable in a whole-branch merge.
            return !mergeState.UnsafeFilePaths.Any(path => PathMatchesConflict(mergeState, path, conflictPath, isFile));
        }

        private static bool PathMatchesConflict(SvnMergeState mergeState, string path, string conflictPath, bool isFile)
        {
            var fullPathFromRoot = Path.GetFullPath(Path.Combine(mergeState.ProjectDirectory, path)).ToLowerInvariant();
            var fullTreeConflictPath = Path.GetFullPath(conflictPath).ToLowerInvariant();

            if (isFile)
            {
                return fullPathFromRoot == fullTreeConflictPath;
            }
            // A directory conflict uses a prefix test. With project directory "C:\P", conflict
            // "C:\P\src" and unsafe path "src\a.txt", the unsafe path lowercases to
            // "c:\p\src\a.txt", which starts with "c:\p\src", so the conflict is not resolvable.
            return fullPathFromRoot.StartsWith(fullTreeConflictPath);
        }
    }
}
