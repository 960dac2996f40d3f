using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.Core.VersionControl
{
    /// <summary>
    /// Helpers that report stored units as conflicted when they have a tree conflict, contents
    /// conflicts, or both.
    /// </summary>
    public static class ConflictUtil
    {
        /// <summary>
        /// Checks whether the given <see cref="IStorageUnit"/> is conflicted.
        /// </summary>
        /// <param name="unit">Storage unit to check for conflicts.</param>
        /// <returns>Returns <c>true</c> if the storage unit is considered to be conflicted.</returns>
        public static bool IsConflicted(this IStorageUnit unit)
        {
            // Either kind counts as conflicted. The || skips the contents check once a tree
            // conflict is found.
            return IsConflicted(unit, ProjectStatusKind.TreeConflicted) || IsConflicted(unit, ProjectStatusKind.ContentsConflicted);
        }

        /// <summary>
        /// Checks whether the given <see cref="IStorageUnit"/> is conflicted on a
        /// specific aspect using the given <see cref="ProjectStatusKind"/>.
        /// </summary>
        /// <param name="unit">Storage unit to check for conflicts.</param>
        /// <param name="revStatusKind">Conflict type to check for.</param>
        /// <returns>Returns <c>true</c> if the storage unit is considered to be conflicted.</returns>
        /// <exception cref="System.ArgumentException">
        /// If the <paramref name="revStatusKind"/> is not <see cref="ProjectStatusKind.TreeConflicted"/>
        /// or not <see cref="ProjectStatusKind.ContentsConflicted"/>.
        /// </exception>
        public static bool IsConflicted(this IStorageUnit unit, ProjectStatusKind revStatusKind)
        {
            // Only these two kinds map to a field on the unit. Any other kind throws instead of
            // returning false.
            if ((revStatusKind != ProjectStatusKind.TreeConflicted) &&
                (revStatusKind != ProjectStatusKind.ContentsConflicted))
            {
                throw new ArgumentException("revStatusKind must be either TreeConflicted or ContentsConflicted");
            }

            // Any nonzero TreeConflict counts, and contents are conflicted once the list holds one
            // entry. A null unit throws NullReferenceException.
            return revStatusKind == ProjectStatusKind.TreeConflicted
                                ? unit.TreeConflict != 0
                                : unit.ContentsConflicts.Count > 0;
        }
    }
}
