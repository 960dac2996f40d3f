/*
 * Three-way merge of base, head and mine object contents into a MergeResult.
 */
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

public interface IMergeAlgorithm
{
    MergeResult MergeContents(MprObject baseContents, MprObject headContents, MprObject mineContents);
}
