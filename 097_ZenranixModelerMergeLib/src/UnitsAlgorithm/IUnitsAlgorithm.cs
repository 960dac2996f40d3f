/*
 * Three-way merge of files given by path, returning success, a plan of merge items and the
 * database format.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public interface IUnitsAlgorithm
    {
        (
            bool Successful,
            IEnumerable<MergeItem> MergePlan,
            DatabaseFormat DatabaseFormat
        ) MergeMprs(string baseFilePath, string headFilePath, string mineFilePath);
    }
}
