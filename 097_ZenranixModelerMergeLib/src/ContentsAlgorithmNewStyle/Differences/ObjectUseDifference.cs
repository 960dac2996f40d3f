/*
 * Records a use of an object; its ID is the destination Guid passed in.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class ObjectUseDifference : IDifference
    {
        public ObjectUseDifference(Guid destinationID)
        {
            ID = destinationID;
        }

        public Guid ID { get; }
    }
}
