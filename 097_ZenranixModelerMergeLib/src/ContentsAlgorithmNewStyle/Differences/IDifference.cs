/*
 * Common contract for merge differences, each keyed by a Guid identifier.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public interface IDifference
    {
        Guid ID { get; }
    }
}
