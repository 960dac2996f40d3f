/*
 * Decides whether two difference buckets must be kept in the same group. They are dependent when
 * their moves overlap, when one adds a pointer that overlaps what the other creates, or when one
 * removes a pointer that overlaps what the other deletes.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class DifferenceDependencyChecker : IDifferenceDependencyChecker
    {
        #region IDifferenceDependencyChecker implementation

        public bool AreDependent(DifferenceBucket left, DifferenceBucket right)
        {
            if (left.Moves.OverlapsWith(right.Moves))
            {
                return true;
            }

            // Checked in both directions, so a pointer added on either side to an object the other
            // bucket creates ties the two buckets together.
            if (left.AddedPointers.OverlapsWith(right.Creates) || right.AddedPointers.OverlapsWith(left.Creates))
            {
                return true;
            }

            if (left.RemovedPointers.OverlapsWith(right.Deletes) || right.RemovedPointers.OverlapsWith(left.Deletes))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
