/*
 * Records that an object moves into a named property of a container; ID is the moved object and
 * ContainerID the destination owner.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class ObjectMoveDifference : IDifference
    {
        public ObjectMoveDifference(Guid objectID, Guid containerID, string propertyName)
        {
            ID = objectID;
            ContainerID = containerID;
            PropertyName = propertyName;
        }

        public Guid ID { get; }

        public Guid ContainerID { get; }

        public string PropertyName { get; }
    }
}
