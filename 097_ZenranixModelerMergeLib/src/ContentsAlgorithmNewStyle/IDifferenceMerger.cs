/*
 * Contract for merging head and mine difference buckets into one result.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    internal interface IDifferenceMerger
    {
        MergeResult Merge(IEnumerable<DifferenceBucket> headDiffs, IEnumerable<DifferenceBucket> mineDiffs);
    }
}
