/*
 * Records the final order of one list property; the container's Guid serves as ID, so ID names the
 * list owner, not any list element.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class MergeableListReorderDifference : IMergeableListDifference
    {
        public MergeableListReorderDifference(Guid containerID, string propertyName, ObjectList finalList)
        {
            ID = containerID;
            PropertyName = propertyName;
            FinalList = finalList;
        }

        public Guid ID { get; }

        public string PropertyName { get; }

        public ObjectList FinalList { get; }
    }
}
