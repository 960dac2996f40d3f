/*
 * Records deletion of the object identified by the given Guid.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

public class ObjectDeleteDifference : IDifference
{
    public ObjectDeleteDifference(Guid id)
    {
        ID = id;
    }

    public Guid ID { get; }
}
