/*
 * Compares head and mine list differences and yields any list-order conflicts found between them;
 * an empty sequence means none.
 */
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    internal interface IListOrderConflictDetector
    {
        IEnumerable<Conflict.ListOrder> CheckForConflicts(
            IEnumerable<IMergeableListDifference> headDiffs,
            IEnumerable<IMergeableListDifference> mineDiffs
        );
    }
}
