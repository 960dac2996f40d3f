/*
 * Shared base for a conflict's header and detail rows, holding the conflict and the index shown to
 * the user.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal abstract class ConflictRow : ConflictsGridRow
    {
        public int DisplayIndex { get; }
        public Conflict Conflict { get; }

        protected ConflictRow(Conflict conflict, int displayIndex)
        {
            this.Conflict = conflict;
            this.DisplayIndex = displayIndex;
        }
    }
}
