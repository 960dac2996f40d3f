/*
 * Records that one element was added to a list property of a container object, together with the
 * neighbouring base-list elements around the insertion point and a relative index.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class MergeableListAddDifference : IMergeableListDifference, IDifference
    {
        #region Constructors

        public MergeableListAddDifference(
            Guid containerID,
            string propertyName,
            Guid addedID,
            Guid previousBaseElementID,
            Guid nextBaseElementID,
            int relativeIndex)
        {
            // ID is the container that owns the list, not the added element; the added element's
            // id is kept in AddedID.
            ID = containerID;
            PropertyName = propertyName;
            AddedID = addedID;
            // These neighbour ids and RelativeIndex are what ListOrderConflictDetector compares to
            // decide whether two adds, or an add and a remove or reorder, clash.
            PreviousBaseElementID = previousBaseElementID;
            NextBaseElementID = nextBaseElementID;
            RelativeIndex = relativeIndex;
        }

        #endregion

        #region IMergeableListDifference implementation

        public Guid ID { get; }

        public string PropertyName { get; }

        #endregion

        #region Public properties

        public Guid AddedID { get; }

        public Guid PreviousBaseElementID { get; }

        public Guid NextBaseElementID { get; }

        public int RelativeIndex { get; }

        #endregion
    }
}
