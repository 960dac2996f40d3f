/*
 * Records that one element was removed from a list property of a container object.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class MergeableListRemoveDifference : IMergeableListDifference, IDifference
    {
        #region Constructors

        public MergeableListRemoveDifference(
            Guid containerID,
            string propertyName,
            Guid removedID)
        {
            // ID is the container that owns the list. RemovedID is the element taken out, which
            // ListOrderConflictDetector checks against an add's neighbour ids.
            ID = containerID;
            PropertyName = propertyName;
            RemovedID = removedID;
        }

        #endregion

        #region IMergeableListDifference implementation

        public Guid ID { get; }

        public string PropertyName { get; }

        #endregion

        #region Public properties

        public Guid RemovedID { get; }

        #endregion
    }
}
