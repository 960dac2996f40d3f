/*
 * Three-way merge of one unit's object contents. Base is diffed separately against head and
 * against mine. If one side has no changes, the other side is returned as is; otherwise the two
 * diff lists are merged and applied onto base.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff;
using Zenranix.Modeler.Storage.Mpr;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm
{
    public static class Algorithm
    {
        public static MprObject MergeContents(MprObject baseContents, MprObject headContents, MprObject mineContents)
        {
            var headDiffItems = new Differ(baseContents, headContents).Diff();
            var mineDiffItems = new Differ(baseContents, mineContents).Diff();

            if (!headDiffItems.Any())
            {
                return mineContents;
            }
            if (!mineDiffItems.Any())
            {
                return headContents;
            }

            var mergeItems = new Merger(headDiffItems, mineDiffItems).Merge();

            // Apply changes baseContents in place, so the base object the caller passed in is the
            // object returned.
            Applier.Apply(baseContents, mergeItems);
            return baseContents;
        }
    }
}
