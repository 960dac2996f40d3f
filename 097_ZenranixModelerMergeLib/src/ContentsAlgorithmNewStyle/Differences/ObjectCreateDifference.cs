/*
 * Records that an object with the given Guid and type name is created, the type kept as a string.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public class ObjectCreateDifference : IDifference
    {
        public ObjectCreateDifference(Guid id, string type)
        {
            ID = id;
            Type = type;
        }

        public Guid ID { get; }

        public string Type { get; }
    }
}
